/*
 * Base for enemies driven by IState objects: Update and LateUpdate forward to the current state,
 * and CambiaEstado calls Salida on the old state before Entrada on the new one.
 */
using UnityEngine;

public class StateMachine : MonoBehaviour
{
    protected IState _currentState;

    private void Update()
    {
        // A state must already be set here; subclasses set one in Start.
        _currentState.UpdateState();
    }

    private void LateUpdate()
    {
        _currentState.LateUpdateState();
    }

    public void CambiaEstado(IState proximoEstado)
    {
        if (_currentState != null)
        {
            _currentState.Salida();
        }
        _currentState = proximoEstado;
        _currentState.Entrada();
    }
}
