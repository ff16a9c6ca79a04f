/*
 * Ground drone enemy built on StateMachine. It patrols between two points by alternating walk and
 * turn states, deploys when the player closes in, then shoots bullets, and dies when _vida reaches
 * zero. States are created in Start and copy references from this component in their constructors,
 * so Awake must fill _animator, _audioAndar and _playerControl first. Later changes to these
 * fields do not reach states that already exist.
 */
using UnityEngine;

public class DronTerrestre01 : StateMachine, iDamageable
{
    public bool _debug = true;

    public AudioSource _audioSourceExplosion;
    public AudioSource _audioAndar;
    public AudioClip _andando;
    public AudioClip _girando;
    public AudioClip _parado;

    [HideInInspector]
    public Animator _animator;
    [HideInInspector]
    public PatrullaStateDronTerrestre _patrullaState;
    [HideInInspector]
    public MorirStateDronTerrestre01 _morirState;

    //Variables de patrulla
    [HideInInspector]
    public AndarStateDronTerrestre01 _andarState;
    [HideInInspector]
    public GirarStateDronTerrestre01 _girarState;
    [HideInInspector]
    public DesplegarStateDronTerrestre01 _desplegarState;
    [HideInInspector]
    public DispararBalaStateDronTerrestre01 _dispararState;

    public PlayerControl _playerControl;

    public float _velocidadAtaque;

    public Transform _posicionPatrullaA;
    public Transform _posicionPatrullaB;

    public Transform _canion1;
    public Transform _canion2;
    public GameObject _misil;

    public Bala _bala;

    public GameObject _explosionMuerte;

    public float _vida = 1000000;

    //Distancia a la que empieza el combate
    public float _distanciaAlPlayer = 8;

    void Awake()
    {
        _animator = GetComponent<Animator>();
        // This replaces any AudioSource assigned in the Inspector with the one on this GameObject.
        _audioAndar = GetComponent<AudioSource>();
        _playerControl = ManagerReferencias.instance._playerControl;
    }

    // Use this for initialization
    void Start()
    {


        _andarState = new AndarStateDronTerrestre01(this);
        _girarState = new GirarStateDronTerrestre01(this);
        _desplegarState = new DesplegarStateDronTerrestre01(this);
        _dispararState = new DispararBalaStateDronTerrestre01(this);

        _morirState = new MorirStateDronTerrestre01(this);



        CambiaEstado(_andarState);
    }

    void OnCollisionEnter(Collision collision)
    {
        GameObject otherObj = collision.gameObject;

        // Only while dying does touching anything on the Default layer remove the drone.
        if (_currentState == _morirState)
        {
            if (otherObj.layer == LayerMask.NameToLayer("Default"))
            {
                Destroy(gameObject);
            }

        }
    }

    public void RecibeDamage(float damage, Vector3 impactPoint)
    {
        _vida -= damage;
        if (_audioSourceExplosion != null)
        {
            // Plays on every hit, including hits after death.
            _audioSourceExplosion.PlayOneShot(_audioSourceExplosion.clip);
        }

        // Checking the current state stops later hits from re-entering the death state, so the
        // kill is counted and the explosion spawned only once.
        if (_vida <= 0 && _currentState != _morirState)
        {
            CambiaEstado(_morirState);
            if (_explosionMuerte != null)
            {
                // Needs an Apuntable on this GameObject; its _offset places the explosion.
                Vector3 posExp = transform.position + GetComponent<Apuntable>()._offset;
                Instantiate(_explosionMuerte, posExp, _explosionMuerte.transform.rotation);
            }

        }
    }
}
