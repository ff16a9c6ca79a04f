/*
 * Death state of the turret: entering it fires the Morir animator trigger once, and its per-frame
 * methods do nothing.
 */
using UnityEngine;

public class MorirStateTorreta : IState
{
    Torreta _enemy;
    Animator _anim;

    public MorirStateTorreta(Torreta stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
    }

    public void UpdateState()
    {
    }

    public void LateUpdateState()
    {
    }

    public void Entrada()
    {
        _anim.SetTrigger("Morir");
    }

    public void Salida()
    {
    }
}
