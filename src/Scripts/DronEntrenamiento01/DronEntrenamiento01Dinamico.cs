/*
 * Moving drone variant. It adds the limits and sine parameters that the dynamic combat state
 * copies, builds its wait, deployment, combat, death and flee states in Awake, and starts in the
 * wait state. When selected, the gizmo draws the limits rectangle at the drone's z.
 */
using UnityEngine;

public class DronEntrenamiento01Dinamico : DronEntrenamiento01
{
    // Sinusoidal
    public Vector2 _limiteHorizontal;
    /// <summary>
    /// Each limit holds the minimum in x and the maximum in y, matching their use in Mathf.Clamp.
    /// </summary>
    public Vector2 _limiteVertical;
    public float _velocidadSinusoidal = 1;
    public float _amplitudHorizontal = 5;
    public float _amplitudVertical = 2;

    void Awake()
    {
        _playerControl = ManagerReferencias.instance._playerControl;
        _anim = GetComponent<Animator>();
        // The states are built after _playerControl and _anim are assigned, because their
        // constructors copy those values.
        _waitState = new EsperarDronEntrenamiento01(this);
        _despliegueState = new DesplegarDronEntrenamiento01Dinamico(this);
        _combateState = new CombatirDronEntrenamientoDinamico(this);
        _muerteState = new MuerteStateEnemy(this);
        _huidaState = new HuidaStateEnemy(this);
    }

    new public void Start()
    {
        base.Start();
        // Assigns the state directly instead of through CambiaEstado, so the wait state's Entrada
        // is not run.
        _currentState = _waitState;
    }

    void OnDrawGizmosSelected()
    {
        Debug.DrawLine(new Vector3(_limiteHorizontal.x, _limiteVertical.x, transform.position.z), new Vector3(_limiteHorizontal.x, _limiteVertical.y, transform.position.z), Color.red, Time.fixedDeltaTime);
        Debug.DrawLine(new Vector3(_limiteHorizontal.x, _limiteVertical.y, transform.position.z), new Vector3(_limiteHorizontal.y, _limiteVertical.y, transform.position.z), Color.red, Time.fixedDeltaTime);
        Debug.DrawLine(new Vector3(_limiteHorizontal.y, _limiteVertical.y, transform.position.z), new Vector3(_limiteHorizontal.y, _limiteVertical.x, transform.position.z), Color.red, Time.fixedDeltaTime);
        Debug.DrawLine(new Vector3(_limiteHorizontal.y, _limiteVertical.x, transform.position.z), new Vector3(_limiteHorizontal.x, _limiteVertical.x, transform.position.z), Color.red, Time.fixedDeltaTime);
    }
}
