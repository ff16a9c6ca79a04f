/*
 * Death state for DronEntrenamiento01. Entry schedules the GameObject's destruction after 5
 * seconds, hides _canionCentral and counts the kill. Until then, LateUpdateState makes the drone
 * fall and spin.
 */
using UnityEngine;

public class MuerteStateEnemy : IState
{

    DronEntrenamiento01 _enemy;

    float _distanciaCombate;

    float _tiempoCaida;

    PlayerControl _player;

    public MuerteStateEnemy(DronEntrenamiento01 stp)
    {
        _enemy = stp;
        _distanciaCombate = _enemy._distanciaAlPlayer;
        _player = stp._playerControl;
    }
    public virtual void UpdateState()
    {

    }

    public virtual void LateUpdateState()
    {
        // The drop per frame is 2 × elapsed time and is not scaled by deltaTime, so a frame at 0.5
        // s drops 1 unit.
        Vector3 nextPosition = new Vector3(_enemy.transform.position.x,
                               _enemy.transform.position.y - 2 * _tiempoCaida,
                               _enemy.transform.position.z);
        _enemy.transform.position = nextPosition;

        // Spins at 90, 360 and 90 degrees per second on x, y and z.
        _enemy.transform.Rotate(new Vector3(90, 360, 90) * Time.deltaTime);
        _tiempoCaida += Time.deltaTime;
    }

    public virtual void Entrada()
    {
        //Destruye 5 segundos despues de morir
        Object.Destroy(_enemy.gameObject, 5);
        _enemy._canionCentral.gameObject.SetActive(false);
        _player.SumarEnemigoDestruido();
    }

    public virtual void Salida()
    {
    }
}
