/*
 * Death state of the ground drone. On entry it disables the drone's collider, hides cannon 1,
 * activates cannon 2, adds one to the player's destroyed-enemy count and fires the Morir trigger.
 * Nothing runs per frame.
 */
using UnityEngine;

public class MorirStateDronTerrestre01 : IState
{
    DronTerrestre01 _enemy;

    public Transform _canion1;
    public Transform _canion2;

    Animator _anim;

    PlayerControl _player;

    public MorirStateDronTerrestre01(DronTerrestre01 stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;

        _canion1 = _enemy._canion1;
        _canion2 = _enemy._canion2;

        _player = _enemy._playerControl;
    }
    public void UpdateState()
    {
    }

    public void LateUpdateState()
    {
    }

    public void Entrada()
    {
        _enemy.GetComponent<Collider>().enabled = false;
        _canion1.gameObject.SetActive(false);
        _canion2.gameObject.SetActive(true);
        _player.SumarEnemigoDestruido();
        _anim.SetTrigger("Morir");
    }

    public void Salida()
    {
    }
}
