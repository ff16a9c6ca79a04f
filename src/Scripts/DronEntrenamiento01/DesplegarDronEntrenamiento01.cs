/*
 * Abstract base for the drone's deployment states; subclasses supply all four IState hooks.
 */
using UnityEngine;

public abstract class DesplegarDronEntrenamiento01 : IState
{
    private DronEntrenamiento01 _enemy;
    private PlayerControl _player;
    private float _distanciaCombate;

    public abstract void UpdateState();
    public abstract void LateUpdateState();
    public abstract void Entrada();
    public abstract void Salida();
}
