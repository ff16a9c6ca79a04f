/*
 * Deploy step with no audio and no waiting. On entry it passes the yaw angle to the player to the
 * animator, as the other deploy state does. On its first update it goes straight to
 * _dispararState.
 */
using UnityEngine;

public class DesplegarStateDronTerrestre01_2 : IState
{

    DronTerrestre01 _enemy;

    Animator _anim;
    PlayerControl _player;


    public DesplegarStateDronTerrestre01_2(DronTerrestre01 stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
        _player = _enemy._playerControl;
    }
    public void UpdateState()
    {
        _enemy.CambiaEstado(_enemy._dispararState);
    }

    public void LateUpdateState()
    {
    }

    public void Entrada()
    {
        Vector3 rotOrigen = _enemy.transform.eulerAngles;
        _enemy.transform.LookAt(_player.transform.position);
        // Measured the same way: LookAt gives the target yaw, and the original rotation is
        // restored right after.
        float angle = _enemy.transform.eulerAngles.y - rotOrigen.y;
        _enemy.transform.eulerAngles = rotOrigen;
        _anim.SetTrigger("Gira");
        _anim.SetFloat("Girar", angle);
  
    }

    public void Salida()
    {
    }
}
