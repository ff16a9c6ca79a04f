/*
 * Turret enemy run by StateMachine: it starts in the waiting state, switches to firing when the
 * player closes in, and enters the death state once _vida drops to zero or below. Each state
 * copies the turret's references in its constructor. That is why Awake sets _animator and
 * _playerControl before Start builds the states.
 */
using UnityEngine;

public class Torreta : StateMachine, iDamageable
{
    public AudioSource _audioSourceExplosion;

    [HideInInspector]
    public PlayerControl _playerControl;
    public float _velocidadAtaque;

    public Transform _canion1;
    public Transform _canion2;
    public Transform _rotador;
    public GameObject _misil;

    [HideInInspector]
    public Animator _animator;
    [HideInInspector]
    public EsperarStateTorreta _esperarState;
    [HideInInspector]
    public DispararStateTorreta _dispararState;
    [HideInInspector]
    public MorirStateTorreta _morirState;

    public float _vida = 1000000;

    //Distancia a la que empieza el combate
    public float _distanciaAlPlayer = 50;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _playerControl = ManagerReferencias.instance._playerControl;
    }

    // Use this for initialization
    void Start()
    {
        _esperarState = new EsperarStateTorreta(this);
        _dispararState = new DispararStateTorreta(this);
        _morirState = new MorirStateTorreta(this);

        CambiaEstado(_esperarState);
    }

    public void RecibeDamage(float damage, Vector3 impactPoint)
    {
        _vida -= damage;
        if (_audioSourceExplosion != null)
        {
            _audioSourceExplosion.PlayOneShot(_audioSourceExplosion.clip);
        }

        // The state check stops further hits on a dead turret from re-entering the death state and
        // firing its trigger again.
        if (_vida <= 0 && _currentState != _morirState)
        {
            CambiaEstado(_morirState);

        }
    }
}
