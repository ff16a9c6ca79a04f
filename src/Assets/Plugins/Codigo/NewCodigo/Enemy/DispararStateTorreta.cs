/*
 * Firing state of the turret: each frame it counts time and, once more than _velocidadDisparo
 * seconds have passed, spawns one missile per cannon through F3DPool. LateUpdateState keeps
 * _rotador aimed at the player.
 */
using UnityEngine;

public class DispararStateTorreta : IState
{
    Torreta _enemy;
    Animator _anim;
    PlayerControl _player;
    Transform _canion1;
    Transform _canion2;
    Transform _rotador;

    GameObject _misil;

    float _tiempoEntreDisparos;
    float _velocidadDisparo = 0.5f;

    public DispararStateTorreta(Torreta stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
        _player = _enemy._playerControl;
        _canion1 = _enemy._canion1;
        _canion2 = _enemy._canion2;
        _rotador = _enemy._rotador;

        _velocidadDisparo = _enemy._velocidadAtaque;
        _misil = _enemy._misil;
    }

    public void UpdateState()
    {
        // There is no firing while the z gap from player to turret is under 20, which includes
        // after the player has passed it, and the timer is frozen too. For example, turret z 100
        // and player z 85 give 15, so it returns.
        if (_enemy.transform.position.z - _player.transform.position.z < 20)
        {
            return;
        }
        if (_tiempoEntreDisparos > _velocidadDisparo)
        {
            _anim.SetTrigger("Disparar");
            Misil t = F3DPool.instance.Spawn(_misil.transform, _canion1.position, _canion1.rotation, null).GetComponent<Misil>();
            // The two missiles get opposite ranges in _errorMinMaxEnX: (-1,0) for cannon 1 and
            // (0,1) for cannon 2.
            t._errorMinMaxEnX = new Vector3(-1, 0);
            t = F3DPool.instance.Spawn(_misil.transform, _canion2.position, _canion2.rotation, null).GetComponent<Misil>();
            t._errorMinMaxEnX = new Vector3(0, 1);

            _tiempoEntreDisparos = 0;
        }
        _tiempoEntreDisparos += Time.deltaTime;
    }

    public void LateUpdateState()
    {
        _rotador.transform.LookAt(_player.transform.position);
    }

    public void Entrada()
    {
        // Starting above the interval makes the first salvo fire on the first frame firing is
        // allowed.
        _tiempoEntreDisparos = _velocidadDisparo + 1;
    }

    public void Salida()
    {
    }
}
