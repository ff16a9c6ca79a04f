/*
 * Half-turn between patrol legs. On entry it flips its own patrol target, fires MediaVuelta and
 * plays the turn clip. Once that animation is 95% through, it faces the new target and returns to
 * the walk state. As in walking, the player closing within _distanciaAlPlayer on z sends it to the
 * deploy state instead.
 */
using UnityEngine;

public class GirarStateDronTerrestre01 : IState
{

    DronTerrestre01 _enemy;

    Animator _anim;
    AudioSource _audioAndar;
    AudioClip _girando;
    bool _inicioAnimacion = true;
    PlayerControl _player;
    Transform _posicionA;
    Transform _posicionB;
    bool _haciaA;

    public GirarStateDronTerrestre01(DronTerrestre01 stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
        _player = _enemy._playerControl;
        _posicionA = _enemy._posicionPatrullaA;
        _posicionB = _enemy._posicionPatrullaB;
        _audioAndar = stp._audioAndar;
        _girando = stp._girando;
    }

    public void UpdateState()
    {
        if (_enemy.transform.position.z - _player.transform.position.z < _enemy._distanciaAlPlayer)
        {
            _enemy.CambiaEstado(_enemy._desplegarState);
            return;
        }

        Vector3 v = DiscernirTargetDePatrulla();

        if (_inicioAnimacion)
        {
            if (_anim.GetCurrentAnimatorStateInfo(0).IsName("MediaVuelta"))
            {
                if (_anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f)
                {
                    _enemy.transform.LookAt(v);
                    _inicioAnimacion = false;
                    _enemy.CambiaEstado(_enemy._andarState);
                }

            }
          
        }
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
        // The AudioSource is shared with the walk state, and its loop setting is left as that
        // state set it.
        _audioAndar.clip = _girando;
        _audioAndar.Play();
        _haciaA = !_haciaA;
        _anim.SetTrigger("MediaVuelta");
    }

    public void Salida()
    {
        _audioAndar.Stop();
        // Restores the flag cleared just before switching, so the next half-turn waits for the
        // animation again.
        _inicioAnimacion = true;
    }

}
