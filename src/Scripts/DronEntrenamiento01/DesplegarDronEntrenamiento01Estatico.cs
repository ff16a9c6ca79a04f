/*
 * Deployment for the static drone. It never moves; it only faces the player each Update and
 * switches to combat once the player comes within _distanciaAlPlayer.
 */
using UnityEngine;

public class DesplegarDronEntrenamiento01Estatico : DesplegarDronEntrenamiento01
{
    private DronEntrenamiento01Estatico _enemy;
    private PlayerControl _player;
    private float _distanciaCombate;

    public DesplegarDronEntrenamiento01Estatico(DronEntrenamiento01Estatico stp)
    {
        _enemy = stp;
        _distanciaCombate = _enemy._distanciaAlPlayer;
        _player = _enemy._playerControl;
    }

    public override void UpdateState()
    {
        _enemy.transform.LookAt(_player.transform.position);
        float distancia = Vector3.Distance(_enemy.transform.position, _player.transform.position);
        // Measured against the player's own position in 3D, not against an offset target.
        if (distancia < _distanciaCombate)
        {
            _enemy.CambiaEstado(_enemy._combateState);
        }
    }

    public override void LateUpdateState()
    {
    }

    public override void Entrada()
    {

    }

    public override void Salida()
    {

    }
}
