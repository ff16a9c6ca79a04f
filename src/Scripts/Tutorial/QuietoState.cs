/*
 * Stopped state for the companion. It glides toward its current route target at about 10 units per
 * second and clears the animator's Volando flag on entry. ToVuela switches back to the flying
 * state.
 */
using System.Collections;
using UnityEngine;

public class QuietoState : IState
{
    StatePatternCompi _compi;

    public QuietoState(StatePatternCompi stp)
    {
        _compi = stp;
    }
    public void UpdateState()
    {
        float distanciaaTarget = Vector3.Distance(_compi.transform.position, _compi._nextTarget.transform.position);

        float velocidadSlerp = 10;
        float velocidadDelFrame = velocidadSlerp * Time.deltaTime;
        // This fraction of the remaining distance equals a 10-unit-per-second step. For example,
        // distance 2 at 60 fps gives 0.083; Lerp clamps values above 1.
        float porcentajeDeVelMov = velocidadDelFrame / distanciaaTarget;

        _compi.transform.position = Vector3.Lerp(_compi.transform.position, _compi._nextTarget.transform.position, porcentajeDeVelMov);
    }
    public void LateUpdateState()
    {
    }
    private void ToVuela()
    {
        _compi.CambiaEstado(_compi._vuelaState);
    }

    public void Entrada()
    {
        Debug.Log("Entrada quieto");
        _compi._animator.SetBool("Volando", false);
    }

    public void Salida()
    {
    }

    IEnumerator AnimacionParado()
    {
        yield return new WaitForSeconds(5);
        ToVuela();
    }
}
