/*
 * Flee state whose constructor and all four hooks have empty bodies.
 */
using UnityEngine;

public class HuidaStateEnemy : IState
{
    public HuidaStateEnemy(DronEntrenamiento01 stp)
    {

    }
    public void UpdateState()
    {

    }
    public void LateUpdateState()
    {

    }
    public void Entrada()
    {
    }
    public void Salida()
    {
    }
}
