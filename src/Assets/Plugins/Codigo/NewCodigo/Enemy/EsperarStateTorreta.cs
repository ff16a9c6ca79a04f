/*
 * Waiting state of the turret: it does nothing until the z gap from player to turret drops below
 * _distanciaAlPlayer, then hands over to the firing state.
 */
using UnityEngine;

public class EsperarStateTorreta : IState
{
    Torreta _enemy;
    PlayerControl _player;


    public EsperarStateTorreta(Torreta torreta)
    {
        _enemy = torreta;
        _player = _enemy._playerControl;
    }

    public void UpdateState()
    {
        if (_enemy.transform.position.z - _player.transform.position.z < _enemy._distanciaAlPlayer)
        {
            _enemy.CambiaEstado(_enemy._dispararState);
            return;
        }
    }

    public void LateUpdateState()
    {
    }

    public void Entrada()
    {
    }

    public void Salida()
    {
    }

  
}
