/*
 * Walking leg of the ground drone's patrol. It heads for patrol point B first and then alternates.
 * Within 1 unit of its target it flips the target and hands over to the turn state. It gives way
 * to the deploy state as soon as the z gap to the player drops below _distanciaAlPlayer, and it
 * idles if either patrol point is missing. This state never moves the transform; it only turns it
 * and drives the animator and audio.
 */
using UnityEngine;

public class AndarStateDronTerrestre01 : IState
{
    DronTerrestre01 _enemy;

    Animator _anim;
    AudioSource _audioAndar;
    AudioClip _andando;
    bool _inicioAnimacion = true;
    PlayerControl _player;
    Transform _posicionA;
    Transform _posicionB;
    /// <summary>
    /// Starts false, so the first target is B. The turn state keeps its own copy; both flip once
    /// per arrival, so they stay in step.
    /// </summary>
    bool _haciaA;

    public AndarStateDronTerrestre01(DronTerrestre01 stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
        _player = _enemy._playerControl;
        _posicionA = _enemy._posicionPatrullaA;
        _posicionB = _enemy._posicionPatrullaB;
        _audioAndar = stp._audioAndar;
        _andando = stp._andando;
    }
    public void UpdateState()
    {
        if (_enemy.transform.position.z - _player.transform.position.z < _enemy._distanciaAlPlayer)
        {
            _enemy.CambiaEstado(_enemy._desplegarState);
            return;
        }
        if (_posicionA != null && _posicionB != null)
        {
            Vector3  v = DiscernirTargetDePatrulla();
            if (_inicioAnimacion)
            {
                if (_anim.GetCurrentAnimatorStateInfo(0).IsName("Andar"))
                {
                    // Once the Andar clip is past 90% of its normalized time, the drone is turned
                    // to face the target, once per entry.
                    if (_anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
                    {
                        _enemy.transform.LookAt(v);
                        _inicioAnimacion = false;
                    }
                }
            }
            
            ComprobarLLegadaTarget(v);
        }
        else
        {
            if (!_anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                _anim.SetBool("Andando", false);
                _anim.SetTrigger("Idle");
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

    void ComprobarLLegadaTarget(Vector3 posicionTarget)
    {
        if (Vector3.Distance(_enemy.transform.position, posicionTarget) < 1)
        {
            // Flipped before switching, so the next walk leg aims at the other point.
            _haciaA = !_haciaA;
            _enemy.CambiaEstado(_enemy._girarState);
        }
    }

    public void Entrada()
    {
        _audioAndar.loop = true;
        _audioAndar.clip = _andando;
        _audioAndar.Play();
        _anim.SetBool("Andando", true);
    }

    public void Salida()
    {
        _audioAndar.Stop();
        _anim.SetBool("Andando", false);
        // Reset so the next entry waits for the clip and aims again.
        _inicioAnimacion = true;
    }
}
