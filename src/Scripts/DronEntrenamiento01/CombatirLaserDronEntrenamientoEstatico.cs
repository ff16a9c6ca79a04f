/*
 * Laser combat for the static drone. Entrada starts a coroutine on the drone, Salida stops it, and
 * the update hooks do nothing. After two seconds the coroutine estimates the player's velocity
 * over one frame, spawns a laser attached to the central cannon and aims half a second ahead. It
 * then loops: it waits _velocidadAtaque, enables the laser's damage, waits twice as long, disables
 * it and re-aims at the player's current position.
 */
using System.Collections;
using UnityEngine;

public class CombatirLaserDronEntrenamientoEstatico : CombatirDronEntrenamiento
{
    protected DronEntrenamiento01 _enemy;
    protected PlayerControl _player;
    protected Animator _anim;
    protected float _velocidadAtaque;

    protected GameObject _laser;
    protected Transform _canionCentral;
    protected AudioSource _audioLaser;
    Coroutine _apuntado;

    public CombatirLaserDronEntrenamientoEstatico(DronEntrenamiento01Estatico stp)
    {
        _enemy = stp;
        _player = _enemy._playerControl;
        _anim = _enemy._anim;
        _velocidadAtaque = stp._velocidadAtaque;
        _laser = stp._laser;
        _canionCentral = stp._canionCentral;
        _audioLaser = stp._audioLaser;
    }

    public override void UpdateState()
    {
    }
    public override void LateUpdateState()
    {
    }

    IEnumerator ProcesoApuntado()
    {
        yield return new WaitForSeconds(2);

        Vector3 playerLastPosition = _player.transform.position;
        yield return null;
        // Velocity comes from one frame's displacement. For example, 0.5 units moved in a 0.02 s
        // frame gives 25 units/s, so the target leads by 12.5 units.
        Vector3 playerVel = (_player.transform.position - playerLastPosition) / Time.deltaTime;
        Vector3 target = _player.transform.position + playerVel * 0.5f;


        GameObject laserApuntado = GameObject.Instantiate(_laser, _canionCentral.position, _canionCentral.rotation);
        // Parenting to the cannon makes the later LookAt calls on the cannon swing the laser as
        // well.
        laserApuntado.transform.parent = _canionCentral;
        _canionCentral.LookAt(target);
        _audioLaser.Play();

        while (true)
        {
            // Per cycle the laser is harmless for _velocidadAtaque seconds and then damaging for
            // twice that. With 1, that is 1 s off and 2 s on.
            yield return new WaitForSeconds(_velocidadAtaque);
            laserApuntado.GetComponent<LaserDamage>().enabled = true;

            yield return new WaitForSeconds(_velocidadAtaque * 2);
            laserApuntado.GetComponent<LaserDamage>().enabled = false;
            target = _player.transform.position;
            _canionCentral.LookAt(target);
        }
    }

    public override void Entrada()
    {
        _enemy.transform.parent = null;
        _apuntado = _enemy.StartCoroutine(ProcesoApuntado());
    }

    public override void Salida()
    {
        // Stops the loop wherever it is waiting; the laser's damage component keeps its current
        // enabled state.
        _enemy.StopCoroutine(_apuntado);
    }
}
