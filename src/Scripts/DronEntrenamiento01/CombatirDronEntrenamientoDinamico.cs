/*
 * Drives the moving drone in combat. Each LateUpdate runs three steps in order: it first turns
 * toward a wobbling point near the player, then slides its x/y toward a clamped point with a
 * figure-eight offset while pinning z at the combat distance ahead of the player, then counts time
 * toward the next shot. Ataque only sets animator triggers and flips the cannon flag; bullets come
 * from the base InstanciaDisparo, which the drone's InstanciaBala forwards to.
 */
using UnityEngine;

public class CombatirDronEntrenamientoDinamico : CombatirDronEntrenamiento
{
    // Sinusoidal
    private float _posicionSinusoidal = 0;
    /// <summary>
    /// A second phase drives aiming; it advances at a randomized rate so the aim drifts out of step
    /// with the movement phase.
    /// </summary>
    private float _posicionSinusoidalTarget = 0;
    private Vector2 _limiteHorizontal;
    private Vector2 _limiteVertical;
    private float _velocidadSinusoidal = 1;
    private float _amplitudHorizontal = 5;
    private float _amplitudVertical = 2;

    /// <summary>
    /// Copies the tuning values from the drone once, so later changes to the drone's fields don't
    /// reach this state.
    /// </summary>
    public CombatirDronEntrenamientoDinamico(DronEntrenamiento01Dinamico stp)
    {
        _dron = stp;
        _distanciaCombate = _dron._distanciaAlPlayer;
        _velocidadSinusoidal = stp._velocidadSinusoidal;
        _amplitudHorizontal = stp._amplitudHorizontal;
        _amplitudVertical = stp._amplitudVertical;
        _limiteHorizontal = stp._limiteHorizontal;
        _limiteVertical = stp._limiteVertical;
        _jugador = _dron._playerControl;
        _animador = _dron._anim;
        _cadencia = stp._velocidadAtaque;
        _bala = stp._bala;
        _canionRight = stp._canionRight;
        _canionLeft = stp._canionLeft;
    }
    public override void UpdateState()
    {
    }
    public override void LateUpdateState()
    {
        GiroSinusoidal();
        MovimientoSinusoidal();
        Ataque();
    }

    void MovimientoSinusoidal()
    {
        Vector2 target = new Vector2(_jugador.transform.position.x, _jugador.transform.position.y);
        // The player's x/y is clamped before the sine offset is added, so the drone can end up
        // beyond the limits by up to the amplitudes.
        target = new Vector2(Mathf.Clamp(target.x, _limiteHorizontal.x, _limiteHorizontal.y), Mathf.Clamp(target.y, _limiteVertical.x, _limiteVertical.y));
        _posicionSinusoidal += Time.deltaTime * _velocidadSinusoidal;
        // Wraps the phase back into range; subtracting 2π keeps the sine values continuous.
        if (_posicionSinusoidal > 2 * Mathf.PI)
        {
            _posicionSinusoidal -= 2 * Mathf.PI;
        }
        float posicionSinX = Mathf.Sin(_posicionSinusoidal) * _amplitudHorizontal;
        // The doubled phase on y traces a figure-eight. At phase π/2 with the default amplitudes 5
        // and 2, the offset is x=5, y=sin(π)*2=0.
        float posicionSinY = Mathf.Sin(_posicionSinusoidal * 2) * _amplitudVertical;
        target = target + Vector2.right * posicionSinX + Vector2.up * posicionSinY;
        float distancia = Vector2.Distance(new Vector2(_dron.transform.position.x, _dron.transform.position.y), target);
        float velocidadSlerp = 7;
        float velocidadDelFrame = velocidadSlerp * Time.deltaTime;
        // This Lerp fraction moves the drone about 7 units per second. At 60 fps and distance 14
        // it is 0.1167/14 ≈ 0.0083. Mathf.Lerp clamps values above 1, so the drone stops at the
        // target when closer than one frame's step.
        float porcentajeDeVelMov = velocidadDelFrame / distancia;
        // Z is not interpolated; it is set every frame to the player's z plus the combat distance.
        _dron.transform.position = new Vector3(Mathf.Lerp(_dron.transform.position.x, target.x, porcentajeDeVelMov), Mathf.Lerp(_dron.transform.position.y, target.y, porcentajeDeVelMov), _jugador.transform.position.z + _distanciaCombate);
    }

    void GiroSinusoidal()
    {
        // Random.Range(1, 4) yields 1, 2 or 3 each frame, so the aim phase advances one to three
        // times as fast as the movement phase.
        _posicionSinusoidalTarget += Time.deltaTime * _velocidadSinusoidal * Random.Range(1, 4);
        if (_posicionSinusoidalTarget > 2 * Mathf.PI)
        {
            _posicionSinusoidalTarget -= 2 * Mathf.PI;
        }
        float posicionSinX = Mathf.Sin(_posicionSinusoidalTarget) * _amplitudHorizontal * 0.5f;
        float posicionSinY = Mathf.Sin(_posicionSinusoidalTarget * 2) * _amplitudVertical * 0.5f;
        Vector3 target = _jugador.transform.position + Vector3.right * posicionSinX + Vector3.up * posicionSinY;

        _dron.transform.LookAt(target);
        // Rolls around the local z axis after LookAt by up to ±30 degrees, following the aim
        // phase.
        _dron.transform.Rotate(0, 0, Mathf.Sin(_posicionSinusoidalTarget) * 30);
    }

    void Ataque()
    {
        // Fires once the accumulated time exceeds the cadence; the trigger alternates between the
        // right and left cannon.
        if (_tiempoEntreDisparos > _cadencia)
        {
            if (_disparandoCanionDerecho)
                _animador.SetTrigger("DispararRight");
            else
                _animador.SetTrigger("DispararLeft");
            // The flag is flipped as soon as the trigger is set, so InstanciaDisparo later reads
            // the flipped value.
            _disparandoCanionDerecho = !_disparandoCanionDerecho;
            _tiempoEntreDisparos = 0;
        }
        _tiempoEntreDisparos += Time.deltaTime;
        // Caps the timer at cadence+1 so it can't grow while no shot is taken; the timer starts at
        // 0.
        _tiempoEntreDisparos = Mathf.Min(_tiempoEntreDisparos, _cadencia + 1);
    }

    public override void Entrada()
    {
        // Detaches the drone from any parent when combat begins, so it no longer moves along with
        // that parent.
        _dron.transform.parent = null;
    }

    public override void Salida()
    {

    }
}
