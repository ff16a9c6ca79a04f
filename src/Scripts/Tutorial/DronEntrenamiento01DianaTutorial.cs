/*
 * Tutorial target drone. It starts in a wait state that shuttles it back and forth, and switches
 * to a falling death state when hit if _rompible is set. Reiniciar returns it to the wait state,
 * and SetEnabled pauses or resumes both the script and its animator.
 */
using UnityEngine;

public class DronEntrenamiento01DianaTutorial : StateMachine, iDamageable, IActivable
{
    [HideInInspector]
    public Mision _mision;
    [HideInInspector]
    public Animator _anim;
    [HideInInspector]
    public AudioSource _audio;

    [HideInInspector]
    public EsperarDronEntrenamiento01DianaTutorial _waitState;
    [HideInInspector]
    public MorirDronEntrenamiento01DianaTutorial _muerteState;

    public bool _rompible;
    public Transform _posicionDestino;
    public float _velocidadMS = 10;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();
        _anim = GetComponent<Animator>();
        // The mission is found among the parents; the death state constructor copies it right
        // after.
        _mision = GetComponentInParent<Mision>();
        _waitState = new EsperarDronEntrenamiento01DianaTutorial(this);
        _muerteState = new MorirDronEntrenamiento01DianaTutorial(this);
    }

    void Start()
    {
        _currentState = _waitState;
    }

    public void Reiniciar()
    {
        CambiaEstado(_waitState);
    }

    public void RecibeDamage(float damage, Vector3 impactPoint)
    {
        // Hits are ignored unless _rompible is set, and hits after death don't re-enter the death
        // state.
        if(_rompible && _currentState != _muerteState)
            CambiaEstado(_muerteState);
    }

    public void SetEnabled(bool newEnabled)
    {
        _anim.enabled = newEnabled;
        enabled = newEnabled;
    }
}
