/*
 * Patrol logic that only chooses targets. On entry it faces point B and sets Andando. Each time
 * the drone comes within 1 unit of its current target, it switches to the other point and fires
 * the Vuelta trigger. It never moves the drone itself.
 */
using UnityEngine;

public class PatrullaStateDronTerrestre : IState
{
    DronTerrestre01 _enemy;

    Transform _posicionA;
    Transform _posicionB;
    bool _haciaA;
    float _velocidad;


    public PatrullaStateDronTerrestre(DronTerrestre01 stp)
    {
        _enemy = stp;
        _posicionA = _enemy._posicionPatrullaA;
        _posicionB = _enemy._posicionPatrullaB;
    }
    public void UpdateState()
    {
        Vector3 v = DiscernirTargetDePatrulla();
        ComprobarCambioTarget(v);
    }

    public void LateUpdateState()
    {
    }

    Vector3 DiscernirTargetDePatrulla()
    {
        if (_haciaA)
        {
            return _posicionA.position;

        }
        else
        {
            return _posicionB.position;
        }
    }

    void ComprobarCambioTarget(Vector3 posicionTarget)
    {
        // After the flip the target is the far point, so this does not fire again until that point
        // is reached.
        if (Vector3.Distance(_enemy.transform.position, posicionTarget) < 1)
        {
            Debug.Log("Giro");
            _haciaA = !_haciaA;
            _enemy._animator.SetTrigger("Vuelta");
        }
    }

    public void Entrada()
    {
        _enemy.transform.LookAt(_posicionB);
        _enemy._animator.SetBool("Andando", true);
    }

    public void Salida()
    {
    }

}
