/*
 * Base drone enemy built on a state machine. It takes damage, switches to its death state when
 * health reaches zero, and spawns an explosion. Start launches a coroutine that schedules
 * destruction one second after the drone falls behind the player on z. Subclasses create the state
 * objects, and InstanciaBala forwards to the combat state's shot spawner.
 */
using System.Collections;
using UnityEngine;

public class DronEntrenamiento01 : StateMachine, iDamageable
{
    // General
    public AudioSource _audioSourceExplosion;

    // Referencias
    [HideInInspector]
    public PlayerControl _playerControl;
    [HideInInspector]
    public Animator _anim;

    // Parametros de combate
    public float _velocidadAtaque;
    public Bala _bala;
    public GameObject _laser;

    // Datos físicos
    public Transform _canionRight;
    public Transform _canionLeft;
    public Transform _canionCentral;
    public GameObject _explosionMuerte;
    public bool _debug = true;
    /// <summary>
    /// Default health is 1,000,000 and damage is subtracted directly, so death needs that much
    /// total damage unless a lower value is set.
    /// </summary>
    public float _vida = 1000000;
    public float _distanciaAlPlayer = 8;

    // Estados
    [HideInInspector]
    public EsperarDronEntrenamiento01 _waitState;
    [HideInInspector]
    public DesplegarDronEntrenamiento01 _despliegueState;
    [HideInInspector]
    public CombatirDronEntrenamiento _combateState;
    [HideInInspector]
    public MuerteStateEnemy _muerteState;
    [HideInInspector]
    public HuidaStateEnemy _huidaState;

    void Awake()
    {
        _playerControl = ManagerReferencias.instance._playerControl;
        _anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Subclasses call this through base.Start() so the behind-the-player check runs for them too.
    /// </summary>
    new public void Start()
    {
        StartCoroutine(ComprobarSobrepasado());
    }

    void OnCollisionEnter(Collision collision)
    {
        GameObject collider = collision.gameObject;
        // Destroys the drone on hitting a Default-layer object, but only once it is already in the
        // death state.
        if (_currentState == _muerteState && collider.layer == LayerMask.NameToLayer("Default"))
        {
            Destroy(gameObject);
        }
    }

    //  Proceso de recibir daño
    public void RecibeDamage(float damage, Vector3 impactPoint)
    {
        _vida -= damage;
        // The hit sound plays on every hit, including after death.
        _audioSourceExplosion.PlayOneShot(_audioSourceExplosion.clip);
        // The state check makes the death switch and explosion happen only once, even when more
        // hits arrive.
        if (_vida <= 0 && _currentState != _muerteState)
        {
            CambiaEstado(_muerteState);
            // Instancia de explosión
            if (_explosionMuerte != null)
            {
                // GetComponent<Apuntable>() must find the component here, or reading _offset
                // throws.
                Vector3 posInstancia = transform.position + GetComponent<Apuntable>()._offset;
                Instantiate(_explosionMuerte, posInstancia, _explosionMuerte.transform.rotation);
            }
        }
    }

    IEnumerator ComprobarSobrepasado()
    {
        while (true)
        {
            // Destroy(gameObject, 1) is called again on each frame until the object is gone.
            if (transform.position.z < _playerControl.transform.position.z)
            {
                Destroy(gameObject, 1);
            }
            // WaitForEndOfFrame makes the check run once per frame.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Forwards to the combat state object's InstanciaDisparo whatever the current state is.
    /// </summary>
    public void InstanciaBala()
    {
        _combateState.InstanciaDisparo();
    }
}
