/*
 * Flying state for the companion. Update advances waypoints and turns the forward axis toward the
 * current one at a limited rate. LateUpdate moves along forward at the player's flight speed,
 * adjusted to stay near the player on z, and banks with the sideways heading.
 */
using UnityEngine;

public class VuelaState : IState
{
    private StatePatternCompi _compi;
    private Transform _transform;

    public VuelaState(StatePatternCompi stp)
    {
        _compi = stp;
        _transform = stp.transform;
    }
    public void UpdateState()
    {
        float distanciaaTarget = Vector3.Distance(_transform.position, _compi._nextTarget.transform.position);
        // A Ruta waypoint is swapped for the next one once within _distanciaInicioGiro, so turning
        // starts early. The last one stops the flight.
        if (_compi._nextTarget._tipo == RutaTarget.TipoTarget.Ruta)
        {
            if (distanciaaTarget <= _compi._distanciaInicioGiro)
            {
                if (_compi._nextTarget._nextTarget != null)
                    _compi._nextTarget = _compi._nextTarget._nextTarget;
                else
                    ToQuieto();
            }
        }
        else
        {
            // A Parada waypoint needs a 1-unit approach and always stops the companion. The target
            // advances first if possible, so the stopped state glides on to the following point.
            if (distanciaaTarget <= 1)
            {
                if (_compi._nextTarget._nextTarget != null)
                    _compi._nextTarget = _compi._nextTarget._nextTarget;
                ToQuieto();
            }
        }

        Vector3 direccionIdeal = (_compi._nextTarget.transform.position - _transform.position).normalized;
        // This is the chord length between unit vectors, not degrees: 0 when aligned, about 1.41
        // at 90°, 2 when opposite.
        float angle = Vector3.Distance(direccionIdeal, _transform.forward);
        if(angle > 0.01f)
        {
            float distanciaRotada = _compi._velocidadGiro * Time.deltaTime;
            // The fraction of the chord covered this frame. For example, _velocidadGiro 2 at 60
            // fps over chord 1 gives 0.033; Lerp clamps values above 1.
            float rotacionRestante = distanciaRotada / angle;
            Debug.DrawRay(_transform.position, direccionIdeal, Color.green, 1);
            Debug.DrawRay(_transform.position, _transform.forward, Color.red, 1);
            // Normalizing restores unit length, since lerping between unit vectors shortens the
            // result.
            _transform.forward = Vector3.Lerp(_transform.forward, direccionIdeal, rotacionRestante).normalized;
        }
    }
    public void LateUpdateState()
    {
        // Speeds are re-read from the player every frame, so the ±10 adjustment below never
        // accumulates.
        _compi._velocidad = _compi._playerControl._velocidadVueloKMH;
        _compi._velocidadMS = _compi._playerControl._velocidadVuelo;

        float distanciaZPlayer = _transform.position.z - _compi._playerControl.transform.position.z;
        // More than 4 ahead on z it slows by 10, and more than 2 behind it speeds up by 10. Within
        // that band it matches the player's speed.
        if (distanciaZPlayer > 4)
        {
            _compi._velocidadMS -= 10;
        }
        else if (distanciaZPlayer < -2)
        {
            _compi._velocidadMS += 10;
        }

        _transform.position += _transform.forward * _compi._velocidadMS * Time.deltaTime;
        // The bank is -270 times forward.x, capped at ±90°. For example, forward.x 0.2 gives a
        // -54° roll.
        _transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x, _transform.localEulerAngles.y, -Mathf.Clamp(_transform.forward.x * 270, -90, 90));
    }
    private void ToQuieto()
    {
        _compi.CambiaEstado(_compi._quietoState);
    }
    public void Entrada()
    {
        Debug.Log("Entrada Vuelo");
        _compi._animator.SetBool("Volando", true);
    }
    public void Salida()
    {

    }
}
