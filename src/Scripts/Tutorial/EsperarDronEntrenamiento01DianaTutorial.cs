/*
 * Idle state for the target. It records the start pose when built and restores it on each Entrada.
 * If a destination exists, it shuttles between start and destination at _velocidadMS, reversing
 * within 0.5 units of each end.
 */
using UnityEngine;

public class EsperarDronEntrenamiento01DianaTutorial : IState
{
    private Vector3 _posicionInicial;
    private Quaternion _rotacionInicial;
    private DronEntrenamiento01DianaTutorial _diana;
    private Vector3 _destino;
    private bool _aDestino = true;
    private float _velocidad = 10;

    public EsperarDronEntrenamiento01DianaTutorial(DronEntrenamiento01DianaTutorial stp)
    {
        _diana = stp;
        if(_diana._posicionDestino != null)
        {
            _destino = _diana._posicionDestino.position;
        }
        else
        {
            // Zero stands for "no destination", so a destination exactly at the world origin also
            // disables the movement.
            _destino = Vector3.zero;
        }
        _velocidad = _diana._velocidadMS;
        _posicionInicial = stp.transform.position;
        _rotacionInicial = stp.transform.rotation;
    }

    public void UpdateState()
    {
        if(_destino != Vector3.zero)
        {
            Vector3 posObjetivo;
            if (_aDestino)
                posObjetivo = _destino;
            else
                posObjetivo = _posicionInicial;

            // MoveTowards never overshoots, so the 0.5-unit threshold is always reached.
            _diana.transform.position = Vector3.MoveTowards(_diana.transform.position, posObjetivo, _velocidad * Time.deltaTime);
            if (Vector3.Distance(_diana.transform.position,posObjetivo) < 0.5f)
            {
                // Reverses direction; the next frame moves away from this end, leaving the
                // threshold.
                _aDestino = !_aDestino;
            }
        }        
    }
    public void LateUpdateState()
    {
    }
    public void Entrada()
    {
        // Restores the start pose, so Reiniciar after death puts the fallen, spun target back in
        // place.
        _diana.transform.position = _posicionInicial;
        _diana.transform.rotation = _rotacionInicial;
    }
    public void Salida()
    {
    }
}
