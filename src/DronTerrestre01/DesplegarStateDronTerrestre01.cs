/*
 * Deploy step before attacking. On entry it works out how far the drone must yaw to face the
 * player, passes that to the animator and plays the turn sound. Once the Girar clip is 95%
 * through, it switches to _dispararState.
 */
using UnityEngine;

public class DesplegarStateDronTerrestre01 : IState
{

    DronTerrestre01 _enemy;

    Animator _anim;
    AudioSource _audioAndar;
    AudioClip _girando;
    PlayerControl _player;


    public DesplegarStateDronTerrestre01(DronTerrestre01 stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
        _player = _enemy._playerControl;
        _audioAndar = stp._audioAndar;
        _girando = stp._girando;
    }
    public void UpdateState()
    {
        if (_anim.GetCurrentAnimatorStateInfo(0).IsName("Girar"))
        {
            if (_anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.95f)
            {
                _enemy.CambiaEstado(_enemy._dispararState);
            }

        }
    }

    public void LateUpdateState()
    {
    }

    public void Entrada()
    {
        Vector3 rotOrigen = _enemy.transform.eulerAngles;
        _enemy.transform.LookAt(_player.transform.position);
        // LookAt only measures the angle and is undone on the next line; for example, yaw 10
        // turning to 100 gives 90. The difference is not wrapped, so it lies between -360 and 360.
        float angle = _enemy.transform.eulerAngles.y - rotOrigen.y;
        _enemy.transform.eulerAngles = rotOrigen;
        _anim.SetTrigger("Gira");
        _anim.SetFloat("Girar", angle);

        _audioAndar.clip = _girando;
        _audioAndar.Play();


    }

    public void Salida()
    {
        _audioAndar.Stop();
    }
}
