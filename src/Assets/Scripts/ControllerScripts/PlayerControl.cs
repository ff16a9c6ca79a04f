/*
 * Moves a first-person flying character through a CharacterController each frame according to one
 * of three control modes, drains and restores its energy, and handles death. Update reads brake
 * input and measures the frame-to-frame speed change. It then dispatches to the current mode's
 * movement method, which steers _direccion toward the view transform and lets head roll set its
 * sideways part. Energy is reduced through RestarEnergia by time, fog proximity, collisions and
 * enemy hits, and reaching zero calls Morir. Morir either fails the tutorial mission or records
 * results and loads the death scene. Mode changes go through CambiarModo, which defers a switch
 * out of NoControl until the head faces forward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VRStandardAssets.Utils;
using UnityEngine.Analytics;

[System.Serializable]
public class PlayerControl : MonoBehaviour, iDamageable
{
    /// <summary>
    /// NoControl holds the player in place with a slight bob, Vuelo flies with a ramping speed and
    /// full energy drain, and Combate moves at the fixed combat speed with half the drain.
    /// </summary>
    public enum ControlMode { NoControl, Vuelo, Combate };
    public int _misionNumber = 1;
    public bool _giroConCabeza = true;
    public float _magnitudGiroCabeza = 0.01333f;

    public Transform _orientacionVision;
    public Traje _traje;
    public Impacto _impacto;
    public TrianguloVida _trianguloVida;
    public TextMesh _textoEnergizadores;
    public HUDControl _hud;
    [HideInInspector]
    public int _cantidadMonedas;
    [HideInInspector]
    public int _enemigosDestruidos;
    public bool _tutorial;
    [HideInInspector]
    public Mision _misionActual;
    /// <summary>
    /// Hidden when entering NoControl and shown again when the queued mode takes over; either step
    /// is skipped when unset.
    /// </summary>
    public GameObject _tapaTrasera;

    public ControlMode _mode;
    /// <summary>
    /// Maximum energy, set in Start from the equipped armour or, in the tutorial, from the
    /// inspector value of _Energia; it divides _Energia for the health display and caps
    /// SumarEnergia.
    /// </summary>
    private float _EnergiaTotal;
    public float _Energia = 1000;
    /// <summary>
    /// Energy lost per second in Vuelo; Combate loses half of it.
    /// </summary>
    public float _perdidaEnergia = 10;
    public float _perdidaPorNiebla = 50;
    /// <summary>
    /// Thickness of the band below the fog's top height and above its bottom height in which fog
    /// drains energy.
    /// </summary>
    public float _distanciaNieblaVenenosa = 10;
    /// <summary>
    /// Fraction of each hit removed before it reaches energy: 0.25 turns 100 damage into 75.
    /// </summary>
    public float _armadura = 0;
    public bool _invulnerable;


    /// <summary>
    /// The KMH fields are inspector values that ConvertirVelocidadaMetrosSegundo converts to metres
    /// per second in the matching private fields below.
    /// </summary>
    public float _velocidadCombateKMH;
    public float _multiplicadorTranslacionLateral;
    public float _velocidadVueloKMH;
    public float _velocidadMinKMH;
    public float _velocidadMaxKMH;
    public float _aceleracionKMH;
    public float _desaceleracionKMH;
    public float _frenoKMH;
    /// <summary>
    /// Metres per second added to _velocidadMax each second while in Vuelo, so the speed cap keeps
    /// rising during a flight.
    /// </summary>
    public float _AceleracionDificultad = 0.15f;
    private float _velocidadCombate;
    public float _velocidadVuelo;
    private float _velocidadMin;
    public float _velocidadMax;
    private float _aceleracion;
    private float _desaceleracion;
    private float _freno;
    /// <summary>
    /// When true, flight accelerates without the forward key being held.
    /// </summary>
    public bool _modoAceleracionAuto = true;

    CharacterController _controller;
    AudioSource _audioSource;

    /// <summary>
    /// Fraction per second used to lerp _direccion toward the view's forward vector; small values
    /// make turns slow.
    /// </summary>
    public float _brusquedadGiro = 0.25f;
    /// <summary>
    /// Current travel direction, also read by Traje to turn the suit toward it in Vuelo.
    /// </summary>
    public Vector3 _direccion = new Vector3();

    /// <summary>
    /// Degrees of yaw applied per Q or E key press in every mode.
    /// </summary>
    public float RotationRatchet = 45.0f;

    // Nuevo control de virar
    private float _posicionSinusoidal;
    /// <summary>
    /// Speed magnitude seen in the previous frame, kept to compute _diferenciaVelocidadEnFrame.
    /// </summary>
    private float _velocidadDeControllerAnterior;
    /// <summary>
    /// Change in controller speed since the previous frame; a drop larger than 6 m/s during a Vuelo
    /// collision kills outright.
    /// </summary>
    private float _diferenciaVelocidadEnFrame;
    /// <summary>
    /// Each of the three brake flags below cuts combat movement to a fifth when set; the button
    /// flag is refreshed every frame, while the swipe flag persists until the opposite swipe.
    /// </summary>
    private bool _botonDesactivarMovimiento;
    private bool _swipeFrenado;
    private bool _TouchFrenadoDaydream;
    private VRInput _vrInput;
    private DaydreamInput _daydreamInput;
    /// <summary>
    /// Mode requested while in NoControl; it is applied once the head faces forward and then reset
    /// to NoControl, which means nothing is queued.
    /// </summary>
    private ControlMode _modoAfterNoControl;

    /// <summary>
    /// 0.278 is roughly 1/3.6, so 100 km/h becomes 27.8 m/s; this must run before movement because
    /// the private speeds start at zero.
    /// </summary>
    void ConvertirVelocidadaMetrosSegundo()
    {
        _velocidadCombate = _velocidadCombateKMH * 0.278f;
        _velocidadVuelo = _velocidadVueloKMH * 0.278f;
        _velocidadMin = _velocidadMinKMH * 0.278f;
        _velocidadMax = _velocidadMaxKMH * 0.278f;
        _aceleracion = _aceleracionKMH * 0.278f;
        _desaceleracion = _desaceleracionKMH * 0.278f;
        _freno = _frenoKMH * 0.278f;
    }

    private void OnEnable()
    {
        // Relies on Awake having fetched the input references, which Unity runs before OnEnable on
        // the same object.
        _vrInput.OnSwipe += LocalTouchEventCallback;
        _daydreamInput.OnSwipe += LocalTouchDaydreamEventCallback;
    }

    private void OnDisable()
    {
        _vrInput.OnSwipe -= LocalTouchEventCallback;
        _daydreamInput.OnSwipe -= LocalTouchDaydreamEventCallback;
    }

    private void LocalTouchEventCallback(VRInput.SwipeDirection swipeDirection)
    {
        // Si no hay gamepad
        if (!SingletonEntreEscenas.Instance.GetComponent<ManagerGamepadChecker>()._hayGamepad)
        {
            // Only when no gamepad is detected: a right swipe turns combat braking on and a left
            // swipe turns it off.
            switch (swipeDirection)
            {
                case VRInput.SwipeDirection.NONE:
                    break;
                case VRInput.SwipeDirection.UP:
                    break;
                case VRInput.SwipeDirection.DOWN:
                    break;
                case VRInput.SwipeDirection.LEFT:
                    _swipeFrenado = false;
                    break;
                case VRInput.SwipeDirection.RIGHT:
                    _swipeFrenado = true;
                    break;
            }
        }
    }

    private void LocalTouchDaydreamEventCallback(DaydreamInput.Direction swipeDaydream)
    {
        // Daydream swipes set the same brake flag regardless of gamepad: up turns it on, down
        // turns it off.
        switch (swipeDaydream)
        {
            case DaydreamInput.Direction.NONE:
                break;
            case DaydreamInput.Direction.UP:
                _swipeFrenado = true;
                break;
            case DaydreamInput.Direction.DOWN:
                _swipeFrenado = false;
                break;
            case DaydreamInput.Direction.LEFT:
                break;
            case DaydreamInput.Direction.RIGHT:
                break;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Fetched here rather than in Start so that OnEnable, which runs right after Awake, can
        // subscribe to their swipe events.
        _vrInput = ManagerReferencias.instance._vrInput;
        _daydreamInput = ManagerReferencias.instance._daydreamInput;
    }

    void Start ()
    {
        PlayerPrefs.Save();

        _controller = GetComponent<CharacterController>();
        _audioSource = GetComponent<AudioSource>();
        // Travel starts along the current view direction.
        _direccion = _orientacionVision.forward;
        ConvertirVelocidadaMetrosSegundo();
        _textoEnergizadores.text = "0";

        // Outside the tutorial the equipped armour overrides the inspector energy and armour
        // values.
        if (!_tutorial)
        {
            EquiparStatsArmadura();
        }
        else
        {
            _EnergiaTotal = _Energia;
        }
    }

    private void EquiparStatsArmadura()
    {
        ManagerArmadura managerArmadura = SingletonEntreEscenas.Instance.GetComponent<ManagerArmadura>();
        // The equipped armour's energy and shield levels index its per-level tables of maximum
        // energy and damage reduction.
        Armadura armadura = managerArmadura._armaduras[(managerArmadura.GetIndiceEquipado())];

        _Energia = armadura._vidaMáxima[armadura.GetEnergyLvl()];
        _EnergiaTotal = _Energia;
        _armadura = armadura._armadura[armadura.GetShieldLvl()];
    }

    void Update()
    {
        // Shows the z position truncated and rounded toward zero to a multiple of 10: z = 137.6
        // gives 137 - 7 = 130.
        _textoEnergizadores.text = ((int)transform.position.z - (int)transform.position.z % 10).ToString();
        // Health fraction for the triangle display, 1 at full energy.
        _trianguloVida.UpdateVida(_Energia / _EnergiaTotal);
        // Brake input and speed change are measured before the mode's Move, so movement and any
        // collision raised during that Move see this frame's values.
        ComprobarFrenado();
        CalcularDiferenciaVelocidadEntreFrames();

        switch (_mode)
        {
            case ControlMode.NoControl:
                UpdateModoNoControl();
                break;
            case ControlMode.Vuelo:
                UpdateModoVuelo();
                RestarEnergia(_perdidaEnergia*Time.deltaTime);
                // The cap grows only in Vuelo; ModificarVelocidad overwrites it with a fresh
                // value.
                _velocidadMax += Time.deltaTime * _AceleracionDificultad;
                EstaEnNiebla();
                break;
            case ControlMode.Combate:
                UpdateModoVueloCombate();
                RestarEnergia(_perdidaEnergia/2 * Time.deltaTime);
                EstaEnNiebla();
                break;
        }
        // Keeps the suit model at the view position after this frame's movement.
        _traje.transform.position = _orientacionVision.position;
    }

    private void ComprobarFrenado()
    {
        // The Cancel button, the Z key or the left stick below -0.5 on its Y axis count as
        // braking, but only while held.
        if (Input.GetButton("Cancel") || Input.GetKey(KeyCode.Z) || Input.GetAxis("Left_Y_Axis") < -0.5f)
        {
            _botonDesactivarMovimiento = true;
        }
        else
        {
            _botonDesactivarMovimiento = false;
        }
    }

    private void EstaEnNiebla()
    {
        bool estaEnNiebla = false;
        float distance = 0;
        FogManager fogManager = ManagerReferencias.instance._fogManager;

        //muy alto
        if (transform.position.y > fogManager._AlturaMax - _distanciaNieblaVenenosa)
        {
            // Near the top: distance is how far the player is below the top height, and negative
            // once above it.
            distance = (fogManager._AlturaMax) - transform.position.y;
            estaEnNiebla = true;
        }
        //suelo
        else if (transform.position.y < fogManager._AlturaMin + _distanciaNieblaVenenosa)
        {
            // Near the floor: distance is the height above the bottom limit.
            distance = transform.position.y - fogManager._AlturaMin;
            estaEnNiebla = true;
        }

        if (estaEnNiebla)
        {
            // Drain rises linearly from zero at the band edge to full strength at the fog height
            // and keeps growing past it: with a band of 10 and 5 units left, 50 × 0.5 × 10 gives
            // 250 energy per second.
            RestarEnergia(_perdidaPorNiebla * Time.deltaTime * (1 - (distance / _distanciaNieblaVenenosa))*10);
        }
    }

    private void CalcularDiferenciaVelocidadEntreFrames()
    {
        // Positive when speeding up and negative when slowing, so a sudden stop makes it strongly
        // negative.
        _diferenciaVelocidadEnFrame = _controller.velocity.magnitude - _velocidadDeControllerAnterior;
        _velocidadDeControllerAnterior = _controller.velocity.magnitude;
    }

    public void SumarEnergia(float energiaSumada)
    {
        // Capped at the maximum: 900 + 200 with a total of 1000 gives 1000.
        _Energia = Mathf.Min(_Energia + energiaSumada, _EnergiaTotal);
    }

    /// <summary>
    /// Takes a value in km/h and replaces the current cap, including any growth added in Vuelo.
    /// </summary>
    public void ModificarVelocidad(float velocidadMax)
    {
        _velocidadMaxKMH = velocidadMax;
        _velocidadMax = _velocidadMaxKMH * 0.278f;
    }

    void UpdateModoNoControl()
    {
        Vector3 _euler = this.transform.rotation.eulerAngles;

        // Dropping speed to zero means flight resumes from _velocidadMin after the next clamp in
        // UpdateModoVuelo.
        _velocidadVuelo = 0;
        _controller.detectCollisions = true;

        if (Input.GetKeyDown(KeyCode.Q))
        {
            _euler.y -= RotationRatchet;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            _euler.y += RotationRatchet;
        }

        this.transform.eulerAngles = _euler;

        float velocidadTranslacion = 1;
        _posicionSinusoidal += Time.deltaTime * velocidadTranslacion;
        // A vertical bob of at most 0.001 units per frame, following a sine of the time spent in
        // this mode.
        this.transform.position = this.transform.position + Vector3.up * Mathf.Sin(_posicionSinusoidal) * 0.001f;

        if(_modoAfterNoControl != ControlMode.NoControl)
        {
            // A queued mode takes over only when head yaw is within 15 degrees of zero, for
            // example 350 or 10 but not 30.
            if ((_orientacionVision.transform.eulerAngles.y >= 0 && _orientacionVision.transform.eulerAngles.y < 15) || (_orientacionVision.transform.eulerAngles.y > 345 && _orientacionVision.transform.eulerAngles.y < 360))
            {
                if(_tapaTrasera != null)
                {
                    _tapaTrasera.SetActive(true);
                }
                // Clearing the queue afterwards stops this check from firing again.
                _mode = _modoAfterNoControl;
                _modoAfterNoControl = ControlMode.NoControl;
            }
        }
    }

    void UpdateModoVuelo()
    {
        //Obtenemos el input por teclado
        bool avanza = Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow);
        bool izquierda = Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow);
        bool derecha = Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow);
        bool abajo = Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow);

        //Si el boton de avanzar está pulsado 
        if (avanza || _modoAceleracionAuto)
        {
            // Both branches steer the same way; only the speed change differs.
            _velocidadVuelo += _aceleracion * Time.deltaTime;
            _direccion = Vector3.Lerp(_direccion, _orientacionVision.forward, _brusquedadGiro * Time.deltaTime);
        }
        else
        {
            _velocidadVuelo -= _desaceleracion * Time.deltaTime;
            _direccion = Vector3.Lerp(_direccion, _orientacionVision.forward, _brusquedadGiro * Time.deltaTime);
        }

        //Si el boton de frenar está pulsado 
        if (abajo)
        {
            _velocidadVuelo -= _freno * Time.deltaTime;
        }

        // Keeps speed between the converted minimum and the current, growing maximum.
        _velocidadVuelo = Mathf.Clamp(_velocidadVuelo, _velocidadMin, _velocidadMax);

        if(_giroConCabeza)
        {
            // Roll from 0 to 180 turns one way, and roll from 180 to 360 is read as a negative
            // angle, so 30 degrees gives x = -0.4 and 330 gives x = 0.4; the clamp below caps this
            // at about 60 degrees of roll.
            if (_orientacionVision.transform.eulerAngles.z < 180)
            {
                _direccion.x = -_orientacionVision.transform.eulerAngles.z * 0.0133f;
            }
            else if (_orientacionVision.transform.eulerAngles.z > 180)
            {
                float angulo = _orientacionVision.transform.eulerAngles.z - 360;
                _direccion.x = -angulo * 0.0133f;
            }
        }

        // Keeps at least half the direction forward and bounds the side and vertical parts before
        // normalizing, so the player cannot turn back or fly straight up.
        _direccion.z = Mathf.Clamp(_direccion.z, 0.5f, 1);
        _direccion.x = Mathf.Clamp(_direccion.x, -0.8f, 0.8f);
        _direccion.y = Mathf.Clamp(_direccion.y, -0.8f, 0.8f);

        _direccion = _direccion.normalized;

        Vector3 movimiento = _direccion * Time.deltaTime * _velocidadVuelo;

        // Converts the current speed back to km/h.
        _velocidadVueloKMH = _velocidadVuelo * 3.6f;

        _controller.Move(movimiento);
        _controller.detectCollisions = true;

        Vector3 _euler = this.transform.rotation.eulerAngles;

        // Yaw snap by RotationRatchet, rotating the whole player object.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            _euler.y -= RotationRatchet;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            _euler.y += RotationRatchet;
        }

        this.transform.eulerAngles = _euler;
    }

    void UpdateModoVueloCombate()
    {
        //Obtenemos el input por teclado
        bool avanza = Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow);
        bool abajo = Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow);
        //Si el boton de avanzar está pulsado 
        if (avanza || _modoAceleracionAuto)
        {
            _velocidadVuelo += _aceleracion * Time.deltaTime;
            _direccion = Vector3.Lerp(_direccion, _orientacionVision.forward, _brusquedadGiro * Time.deltaTime);
        }
        else
        {
            _velocidadVuelo -= _desaceleracion * Time.deltaTime;
            _direccion = Vector3.Lerp(_direccion, _orientacionVision.forward, _brusquedadGiro * Time.deltaTime);
        }

        //Si el boton de frenar está pulsado 
        if (abajo) { _velocidadVuelo -= _freno * Time.deltaTime; }

        if(_giroConCabeza)
        {
            // Combat steering is ten times stronger and is not clamped: 5 degrees of roll gives x
            // = -0.5.
            float movimientoAuxiliar = 0.1f;
            if (_orientacionVision.transform.eulerAngles.z < 180)
            {
                _direccion.x = -_orientacionVision.transform.eulerAngles.z* movimientoAuxiliar;
            }
            else if (_orientacionVision.transform.eulerAngles.z > 180)
            {
                float angulo = _orientacionVision.transform.eulerAngles.z - 360;
                _direccion.x = -angulo* movimientoAuxiliar;
            }
        }

        float multCancelarMovimiento = 1;
        // Any brake flag scales this frame's movement to a fifth.
        if (_botonDesactivarMovimiento || _swipeFrenado || _TouchFrenadoDaydream)
        {
            multCancelarMovimiento = 0.2f;
        }
        // Moves along _direccion at the fixed combat speed, plus an extra vertical term of
        // _direccion.y per second; _velocidadVuelo changes above but does not drive this movement.
        Vector3 movimientoArriba = (_direccion * Time.deltaTime * _velocidadCombate) + Vector3.up * _direccion.y * Time.deltaTime;
        _controller.Move(movimientoArriba * multCancelarMovimiento);
        _controller.detectCollisions = true;

        Vector3 _euler = this.transform.rotation.eulerAngles;

        if (Input.GetKeyDown(KeyCode.Q))
        {
            _euler.y -= RotationRatchet;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            _euler.y += RotationRatchet;
        }

        this.transform.eulerAngles = _euler;
    }

    /// <summary>
    /// Strafes relative to world axes: stick and keys each add offsets scaled by
    /// _multiplicadorTranslacionLateral to a forward vector, which then moves at the combat speed.
    /// W and S push up and down rather than forward and back. With a multiplier of 2 and a stick
    /// vertical of 0.5, the direction is (0, 1, 1).
    /// </summary>
    void UpdateModoCombate()
    {
        //Obtenemos el input por teclado
        bool avanza = Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow);
        bool izquierda = Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow);
        bool derecha = Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow);
        bool abajo = Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow);

        Vector3 direccion = Vector3.forward;

        float valorTranslacionLateral = _multiplicadorTranslacionLateral;
        float horizontal = Input.GetAxis("Left_X_Axis");
        float vertical = Input.GetAxis("Left_Y_Axis");


        if (vertical > 0)
        {
            direccion += vertical * valorTranslacionLateral * Vector3.up;
        }
        if (vertical < 0)
        {
            direccion += Mathf.Abs(vertical) * valorTranslacionLateral * Vector3.down;
        }
        if (horizontal < 0)
        {
            direccion += Mathf.Abs(horizontal) * valorTranslacionLateral * Vector3.left;
        }
        if (horizontal > 0)
        {
            direccion += horizontal * valorTranslacionLateral * Vector3.right;
        }



        if (avanza)
        {
            direccion += valorTranslacionLateral * Vector3.up;
        }
        if (abajo)
        {
            direccion += valorTranslacionLateral * Vector3.down;
        }
        if (izquierda)
        {
            direccion += valorTranslacionLateral * Vector3.left;
        }
        if (derecha)
        {
            direccion += valorTranslacionLateral * Vector3.right;
        }
       
        Vector3 movimiento = direccion * Time.deltaTime * _velocidadCombate;
        _controller.Move(movimiento);

        Vector3 _euler = this.transform.rotation.eulerAngles;
        _controller.detectCollisions = true;

        if (Input.GetKeyDown(KeyCode.Q))
        {
            _euler.y -= RotationRatchet;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            _euler.y += RotationRatchet;
        }

        this.transform.eulerAngles = _euler;
        // Holds flight speed at its minimum, so a later switch to Vuelo starts slow.
        _velocidadVuelo = _velocidadMin;
    }

    /// <summary>
    /// Raised by the CharacterController during Move for each contact.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        switch (_mode)
        {
            case PlayerControl.ControlMode.NoControl:
                break;
            case PlayerControl.ControlMode.Vuelo:
                // In Vuelo a hit costs 2000 energy per second of contact, unless speed fell by
                // more than 6 m/s since the last frame, which counts as a crash and kills
                // outright.
                if (_diferenciaVelocidadEnFrame > -6)
                {
                    RecibeDamage(2000 * Time.deltaTime, hit.point);
                }
                else
                {
                    Morir();
                }
                break;
            case PlayerControl.ControlMode.Combate:
                // Combat contact costs 500 per second; contacts in NoControl cost nothing.
                RecibeDamage(500 * Time.deltaTime, hit.point);
                break;
        }
    }

    //ENEMIGO
    public void RecibeDamage(float damage, Vector3 impactPoint)
    {
        Debug.Log("Me pegan " + damage);
        // Armour reduces damage before invulnerability is checked, so the sound and impact effect
        // still play while invulnerable.
        damage -= damage * _armadura;
        _audioSource.PlayOneShot(_audioSource.clip);
        if (!_invulnerable)
        {
            RestarEnergia(damage);
        }
        // A zero point means no location, so the impact marker appears only for real positions; it
        // is placed at the point and turned to face away from the player.
        if (impactPoint != Vector3.zero)
        {
            _impacto.Mostrar();
            _impacto.transform.position = impactPoint;
            _impacto.transform.LookAt(transform.position);
            _impacto.transform.Rotate(0, 180, 0);
        }
    }

    public void RestarEnergia(float damage)
    {
        _Energia -= damage;
        // Any drain that reaches zero or below ends up in Morir.
        if (_Energia <= 0)
        {
            Morir();
        }
    }

    //CAMBIO ESCENA
    public void Morir()
    {
        // In the tutorial, death fails the mission and refills energy so play continues.
        if (_tutorial)
        {
            _misionActual.Fracaso();
            _Energia = _EnergiaTotal;
        }
        else
        {
            // Analytics runs before the mode is set to NoControl, so it records the mode the
            // player died in.
            MuerteAnalytics();

            //Pongo el modo de control en desactivado para que no se mueva mas
            _mode = ControlMode.NoControl;
            //Actualizo mejoras conseguidas en este run
            bool[] mejorasConseguidas = ActualizarArmadura();
            //Actualiza los records si toca
            Muerte.instance.ActualizarRecord(_cantidadMonedas, transform.position.z, _misionNumber);
            // Results are handed to the death screen's singleton before the scene changes, so they
            // are available there.
            Muerte.instance._enemigosDestruidos = _enemigosDestruidos;
            Muerte.instance._mejorasConseguidas = mejorasConseguidas;
            //Para que se guarde el record de monedas en esta misión 
            PlayerPrefs.Save();
            //Cambio a la escena de animación y stats
            SceneManager.LoadScene("Muerte");
            //Restablzco la vida del player para la siguiente vez
            RestablecerVida();
        }
    }

    private bool[] ActualizarArmadura()
    {
        ManagerArmadura managerArmadura = SingletonEntreEscenas.Instance.GetComponent<ManagerArmadura>();
        Armadura armadura = managerArmadura._armaduras[(managerArmadura.GetIndiceEquipado())];
        // Returns the upgrade flags the armour computes from this player's run.
        return armadura.ActualizaMejoras(this);
    }

    private void MuerteAnalytics()
    {
        // Enviar datos a Analytics
        string controlMode = string.Empty;
        // Converts the mode to a readable name for the event payload; the string stays empty for
        // any other value.
        switch (_mode)
        {
            case ControlMode.NoControl:
                controlMode = "NoControl";
                break;
            case ControlMode.Vuelo:
                controlMode = "Vuelo";
                break;
            case ControlMode.Combate:
                controlMode = "Combate";
                break;
            default:
                break;
        }

        string eventnameStr = "Muerte2";
        // Sends the mission, the z position truncated to an integer, the coin count and the mode.
        Analytics.CustomEvent
                        (
                eventnameStr,
                        new Dictionary<string, object>
                        {
                { "mision_number", "Mision_" + _misionNumber },
                { "z_position", (int)transform.position.z },
                { "coins", _cantidadMonedas },
                { "control_mode", controlMode}

                        }
              );
    }

    private void RestablecerVida()
    {
        _Energia = _EnergiaTotal;
    }

    public void SumarMoneda()
    {
        _cantidadMonedas++;
    }

    public void SumarEnemigoDestruido()
    {
        _enemigosDestruidos++;
    }

    /// <summary>
    /// Does nothing if a fade is already running; otherwise it fades out over half a second and
    /// then replaces the current scene.
    /// </summary>
    private IEnumerator CambiarEscena(string escena)
    {
        VRStandardAssets.Utils.VRCameraFade m_CameraFade = ManagerReferencias.instance._cameraFade;
        if (m_CameraFade.IsFading)
        {
            yield break;
        }
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.5f, true));
        UnityEngine.SceneManagement.SceneManager
                 .LoadScene(escena, LoadSceneMode.Single);
    }

    /// <summary>
    /// Entering NoControl takes effect at once and hides the back cover. A request for Vuelo or
    /// Combate made while in NoControl is queued for UpdateModoNoControl; otherwise it is applied
    /// directly. In all three cases the HUD is updated at once, with combat on only for Combate.
    /// </summary>
    public void CambiarModo(ControlMode _nextMode)
    {
        switch (_nextMode)
        {
            case ControlMode.NoControl:
                if(_tapaTrasera != null)
                {
                    _tapaTrasera.SetActive(false);
                }
                _hud.ActualizarHUD(false);
                _mode = _nextMode;
                break;
            case ControlMode.Vuelo:
                _hud.ActualizarHUD(false);
                if (_mode == ControlMode.NoControl)
                {
                    _modoAfterNoControl = _nextMode;
                }
                else
                {
                    _mode = _nextMode;
                }
                break;
            case ControlMode.Combate:
                _hud.ActualizarHUD(true);
                if (_mode == ControlMode.NoControl)
                {
                    _modoAfterNoControl = _nextMode;
                }
                else
                {
                    _mode = _nextMode;
                }
                break;
        }
    }

    public ControlMode GetModo()
    {
        return _mode;
    }
}
