/*
 * Instant turn variant with no animation to wait on. On entry it flips its patrol target. On the
 * first update it goes to the deploy state when the straight-line distance to the player is under
 * _distanciaAlPlayer; otherwise it snaps to face the target and returns to the walk state.
 */
using UnityEngine;

public class GirarStateDronTerrestre01_2 : IState
{

    DronTerrestre01 _enemy;

    Animator _anim;
    bool _inicioAnimacion = true;
    PlayerControl _player;
    Transform _posicionA;
    Transform _posicionB;
    bool _haciaA;

    public GirarStateDronTerrestre01_2(DronTerrestre01 stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
        _player = _enemy._playerControl;
        _posicionA = _enemy._posicionPatrullaA;
        _posicionB = _enemy._posicionPatrullaB;
    }

    public void UpdateState()
    {
        // Unlike the other drone states, this check uses full 3D distance rather than the z gap.
        if (Vector3.Distance(_enemy.transform.position, _player.transform.position) < _enemy._distanciaAlPlayer)
        {
            _enemy.CambiaEstado(_enemy._desplegarState);
            return;
        }

        Vector3 v = DiscernirTargetDePatrulla();
        _enemy.transform.LookAt(v);
        _enemy.CambiaEstado(_enemy._andarState);

    }

    public void LateUpdateState()
    {
    }

    Vector3 DiscernirTargetDePatrulla()
    {
        if (_haciaA)
        {
            return _posicionA.position;
        }
        else
        {
            return _posicionB.position;
        }
    }

    public void Entrada()
    {
        _haciaA = !_haciaA;
    }

    public void Salida()
    {
        _inicioAnimacion = true;
    }

}
