/*
 * Static drone variant. It supplies the laser audio, builds the static deployment and laser combat
 * states in Awake, and starts in the wait state without running its Entrada.
 */
using UnityEngine;

public class DronEntrenamiento01Estatico : DronEntrenamiento01
{
    // Audio
    public AudioSource _audioLaser;

    void Awake()
    {
        _playerControl = ManagerReferencias.instance._playerControl;
        _anim = GetComponent<Animator>();
        _waitState = new EsperarDronEntrenamiento01(this);
        _despliegueState = new DesplegarDronEntrenamiento01Estatico(this);
        _combateState = new CombatirLaserDronEntrenamientoEstatico(this);
        _muerteState = new MuerteStateEnemy(this);
        _huidaState = new HuidaStateEnemy(this);
    }

    new void Start()
    {
        base.Start();
        _currentState = _waitState;
    }
}
