/*
 * Deployment for the moving drone. Update faces the player. LateUpdate closes in at about 75 units
 * per second on a point the combat distance ahead of the player on z, then hands over to combat
 * once within that distance.
 */
using UnityEngine;

public class DesplegarDronEntrenamiento01Dinamico : DesplegarDronEntrenamiento01
{
    private DronEntrenamiento01Dinamico _enemy;
    private PlayerControl _player;
    private float _distanciaCombate;

    public DesplegarDronEntrenamiento01Dinamico(DronEntrenamiento01Dinamico stp)
    {
        _enemy = stp;
        _distanciaCombate = _enemy._distanciaAlPlayer;
        _player = _enemy._playerControl;
    }

    public override void UpdateState()
    {
        _enemy.transform.LookAt(_player.transform.position);
    }

    public override void LateUpdateState()
    {
        Vector3 target = _player.transform.position + Vector3.forward * _distanciaCombate;
        float distancia = Vector3.Distance(_enemy.transform.position, target);
        float velocidadSlerp = 75;
        float velocidadDelFrame = velocidadSlerp * Time.deltaTime;
        // The same per-frame step fraction as in combat; Lerp clamps it to 1 once the drone is
        // within one frame's step.
        float porcentajeDeVelMov = velocidadDelFrame / distancia;
        _enemy.transform.position = Vector3.Lerp(_enemy.transform.position, target, porcentajeDeVelMov);
        // Compares the distance measured before this frame's move.
        if (distancia < _distanciaCombate)
        {
            _enemy.CambiaEstado(_enemy._combateState);
        }
    }

    public override void Entrada()
    {

    }

    public override void Salida()
    {

    }
}
