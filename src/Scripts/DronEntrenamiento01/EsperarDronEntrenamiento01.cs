/*
 * Idle state. Each Update measures how far ahead of the player the drone is on z and switches to
 * deployment once that gap is under four times _distanciaAlPlayer.
 */
using UnityEngine;

public class EsperarDronEntrenamiento01 : IState
{
    private DronEntrenamiento01 _enemy;
    private PlayerControl _player;
    private float _distanciaDespliegue;

    public EsperarDronEntrenamiento01(DronEntrenamiento01 stp)
    {
        _enemy = stp;
        _player = _enemy._playerControl;
        // With the default distance 8, deployment starts at a 32-unit lead. A drone already behind
        // the player has a negative gap and deploys at once.
        _distanciaDespliegue = _enemy._distanciaAlPlayer * 4;
    }

    public virtual void UpdateState()
    {
        float distanciaRelativa = _enemy.transform.position.z - _player.transform.position.z;
        if (distanciaRelativa < _distanciaDespliegue)
        {
            _enemy.CambiaEstado(_enemy._despliegueState);
        }        
    }
    public virtual void LateUpdateState()
    {
    }
    public virtual void Entrada()
    {
    }
    public virtual void Salida()
    {
    }
}
