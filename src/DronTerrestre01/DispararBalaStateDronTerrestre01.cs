/*
 * Bullet attack of the ground drone. Each LateUpdate it yaws to face the player and, while still
 * attacking, fires one Bala each time more than _velocidadAtaque seconds have passed, alternating
 * cannons. Each bullet aims at a point predicted from the player's movement since the last shot
 * frame, plus random spread.
 */
using System;
using UnityEngine;

public class DispararBalaStateDronTerrestre01 : IState
{

    DronTerrestre01 _enemy;

    Animator _anim;
    AudioSource _audioAndar;
    AudioClip _parado;
    PlayerControl _player;
    Vector3 _playerLastPos;
    Transform _canion1;
    Transform _canion2;
    Bala _bala;


    float _tiempoEntreDisparos;
    float _velocidadAtaque = 0.5f;
    bool _disparandoCanionDerecho = true;

    /// <summary>
    /// Set false once the player's z passes the drone's. Nothing here sets it back, so this state
    /// object stops firing for good.
    /// </summary>
    bool _atacando = true;

    public DispararBalaStateDronTerrestre01(DronTerrestre01 stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
        _player = _enemy._playerControl;
        _canion1 = _enemy._canion1;
        _canion2 = _enemy._canion2;
        _velocidadAtaque = _enemy._velocidadAtaque;
        _bala = _enemy._bala;

        _audioAndar = stp._audioAndar;
        _parado = stp._parado;
    }
    public void UpdateState()
    {
        if (_player.transform.position.z > _enemy.transform.position.z)
        {
            _atacando = false;
        }
    }

    public void LateUpdateState()
    {
        Vector3 rotAux = _enemy.transform.eulerAngles;
        _enemy.transform.LookAt(_player.transform.position);

        // Only yaw is taken from LookAt; pitch and roll stay as they were, so the drone turns
        // without tilting.
        _enemy.transform.eulerAngles = new Vector3(rotAux.x, _enemy.transform.eulerAngles.y, rotAux.z);

        if (_atacando)
        {
            Ataque();
        }
    }

    void Ataque()
    {
        if (_tiempoEntreDisparos > _velocidadAtaque)
        {
            if (_disparandoCanionDerecho)
            {
                InstanciaDisparo();
            }
            else
            {
                InstanciaDisparo();
            }
            _disparandoCanionDerecho = !_disparandoCanionDerecho;
            _tiempoEntreDisparos = 0;
        }
        _tiempoEntreDisparos += Time.deltaTime;
        // Caps the timer at interval + 1 even after a very long frame.
        _tiempoEntreDisparos = Mathf.Min(_tiempoEntreDisparos, _velocidadAtaque + 1);
        // Saved after firing, so the next prediction compares the player's current position with
        // this one.
        _playerLastPos = _player.transform.position;
    }

    public void Entrada()
    {
        _audioAndar.loop = true;
        _audioAndar.clip = _parado;
        _audioAndar.Play();
        _anim.SetTrigger("Disparar");

    }

    public void Salida()
    {
        _audioAndar.Stop();
    }

    public void InstanciaDisparo()
    {
        Bala t = null;

        if (_disparandoCanionDerecho)
        {
            t = UnityEngine.Object.Instantiate(_bala, _canion1.position, _canion1.rotation);
        }
        else
        {
            t = UnityEngine.Object.Instantiate(_bala, _canion2.position, _canion2.rotation);
        }
        // Bala speed is in km/h, and times 0.278 gives roughly m/s, so 100 km/h becomes 27.8.
        Vector3 v = F3DPredictTrajectory.Predict(t.transform.position, _player.transform.position, _playerLastPos, t._velocidadKMH * .278f);
        // Adds up to 1 unit of random offset on each axis of the aim point.
        t.transform.LookAt(v + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * 1);


    }
}
