/*
 * Companion controller. It holds the route, speed and player references that its flying and
 * stopped states read and write. It builds both states in Awake, starts flying, and forwards
 * Update and LateUpdate to the current state.
 */
using UnityEngine;

public class StatePatternCompi : MonoBehaviour
{
    public RutaTarget _nextTarget;
    public float _velocidad;
    public float _velocidadGiro;
    public float _distanciaInicioGiro;
    public PlayerControl _playerControl;
    public Animator _animator;
    public float _velocidadMS;
    bool _girando;

    public bool _arranca;
    [HideInInspector]
    public IState _currentState;
    [HideInInspector]
    public VuelaState _vuelaState;
    [HideInInspector]
    public QuietoState _quietoState;

    void Awake()
    {
        _vuelaState = new VuelaState(this);
        _quietoState = new QuietoState(this);
    }
    void Start()
    {
        _currentState = _vuelaState;
    }
    void Update()
    {
        _currentState.UpdateState();
    }
    void LateUpdate()
    {
        _currentState.LateUpdateState();
    }

    /// <summary>
    /// Runs the old state's Salida before the new one's Entrada and skips Salida when there is no
    /// current state.
    /// </summary>
    public void CambiaEstado(IState proximoEstado)
    {
        if (_currentState != null)
            _currentState.Salida();
        _currentState = proximoEstado;
        _currentState.Entrada();
    }
}
