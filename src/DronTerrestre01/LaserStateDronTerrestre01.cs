/*
 * Aimed laser attack. Entering starts a coroutine on the drone that waits 2 seconds and estimates
 * the player's velocity over one frame. It then creates the _misil prefab as a child of cannon 1,
 * aims that cannon half a second ahead of the player, and enables LaserDamage after
 * _velocidadDisparo seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserStateDronTerrestre01 : IState
{
    DronTerrestre01 _enemy;

    Animator _anim;
    PlayerControl _player;

    Transform _canion1;
    Transform _canion2;

    GameObject _misil;

    float _tiempoEntreDisparos;
    float _velocidadDisparo = 0.5f;

    public LaserStateDronTerrestre01(DronTerrestre01 stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
        _player = _enemy._playerControl;

        _canion1 = _enemy._canion1;
        _canion2 = _enemy._canion2;
        _velocidadDisparo = _enemy._velocidadAtaque;
        _misil = _enemy._misil;
    }
    public void UpdateState()
    {
        if (_enemy.transform.position.z - _player.transform.position.z < 20)
        {
            return;
        }

    }

    public void LateUpdateState()
    {
    }
    IEnumerator ProcesoApuntado()
    {
        yield return new WaitForSeconds(2);
        Vector3 playerLastPosition = _player.transform.position;


        yield return null;

        // For example, 0.2 units moved in a 0.02 s frame gives 10 units/s, so the target leads the
        // player by 5 units.
        Vector3 playerVel = (_player.transform.position - playerLastPosition) / Time.deltaTime;
        Vector3 target = _player.transform.position + playerVel * .5f;

        GameObject laserApuntado = UnityEngine.Object.Instantiate(_misil, _canion1.position, _canion1.rotation);
        // Parented so that turning the cannon on the next line turns the laser with it.
        laserApuntado.transform.parent = _canion1;

        _canion1.LookAt(target);
        yield return new WaitForSeconds(_velocidadDisparo);
        laserApuntado.GetComponent<LaserDamage>().enabled = true;
    }

    public void Entrada()
    {
        _anim.SetTrigger("Disparar");
        // IState is not a MonoBehaviour, so the drone hosts the coroutine. Salida does not stop
        // it, so leaving the state does not cancel the shot.
        _enemy.StartCoroutine(ProcesoApuntado());
    }

    public void Salida()
    {
    }
}
