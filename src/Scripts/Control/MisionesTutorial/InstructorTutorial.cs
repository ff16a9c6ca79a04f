/*
 * Drives the instructor who delivers each mission's voiceover. PlayLocution flies it in beside the
 * player and starts the Animator's voiceover state with the mission's index. OnLocutando plays the
 * clip already set on the AudioSource. OnArrancando flies it out, starts the mission and hides it.
 * From a mission's second voiceover on, a button skips it and a skip hint is shown. The Animator
 * also receives the language and whether a touchpad is in use instead of a gamepad.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;

public class InstructorTutorial : MonoBehaviour {
    Animator _anim;
    PlayerControl _player;
    [HideInInspector]
    public AudioSource _locucionAudioSource;
    Renderer[] _renderer;

    [HideInInspector]
    public Mision _mision;
    [HideInInspector]
    public int _ordenLocucion;
    public Vector3 _OffsetFromPlayerEnter;
    public Vector3 _OffsetFromPlayerExit;
    public float _velocidadMS = 10;
    ManagerGamepadChecker _gamepadChecker;
    public GameObject _mensajeSkip;

    void Awake() {
        _anim = GetComponent<Animator>();
        _player = ManagerReferencias.instance._playerControl;
        _locucionAudioSource = GetComponent<AudioSource>();
        _renderer = GetComponentsInChildren<Renderer>();
        LanguageManager languageManager = LanguageManager.Instance;
        languageManager.OnChangeLanguage += OnChangeLanguage;
        // Applied once right away, so the Idioma parameter is set before any language change event
        // arrives.
        OnChangeLanguage(languageManager);
    }

    void Start() {
        _gamepadChecker = SingletonEntreEscenas.Instance.GetComponent<ManagerGamepadChecker>();
    }

    void Update() {
        _anim.SetBool("Touchpad", !_gamepadChecker._hayGamepad);
        // Skipping is blocked during a mission's first voiceover; OnArrancando clears
        // _primeraVezLocucion afterwards.
        if (!_mision._primeraVezLocucion) {
            if (Input.GetButtonDown("RightShoulder") || Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space)) {
                // Acts only while a state tagged "Locucion" is active and the audio is still
                // playing, so extra presses do nothing.
                if (_anim.GetCurrentAnimatorStateInfo(0).IsTag("Locucion") && _locucionAudioSource.isPlaying) {
                    _anim.SetTrigger("TerminarLocucion");
                    _locucionAudioSource.Stop();
                    DesactivarMensajeSkip();
                }
            }
        }
    }

    public void PlayLocution() {
        StartCoroutine(Entrada());
    }

    IEnumerator Entrada() {
        // Starts at offset (2, 0, -5) from the player before flying in.
        transform.position = _player.transform.position + new Vector3(2, 0, -5);
        CambiarEnabled(true);
        bool llegado = false;
        while (!llegado) {
            // The target is recomputed each frame from the player's current position, so the
            // instructor follows a moving player.
            llegado = MoverATarget(_player.transform.position + _OffsetFromPlayerEnter);
            yield return new WaitForEndOfFrame();
        }
        _anim.SetTrigger("Locutar");
        _anim.SetInteger("Locucion", _ordenLocucion);
        if (!_mision._primeraVezLocucion) {
            ActivarMensajeSkip();
        } else {
            DesactivarMensajeSkip();
        }
    }

    public void ActivarMensajeSkip() {
        _mensajeSkip.SetActive(true);
    }

    public void DesactivarMensajeSkip() {
        _mensajeSkip.SetActive(false);
    }

    IEnumerator Salida() {
        bool llegado = false;
        while (!llegado) {
            llegado = MoverATarget(_player.transform.position + _OffsetFromPlayerExit);
            yield return new WaitForEndOfFrame();
        }
        // The mission starts only once the instructor has reached its exit point, and the
        // instructor is hidden afterwards.
        _mision.Iniciar();
        CambiarEnabled(false);
    }

    bool MoverATarget(Vector3 target) {
        // Moves at most _velocidadMS * deltaTime per frame, so 10 units/s at 0.02 s per frame
        // moves 0.2 units. It counts as arrived within 0.05 units.
        transform.position = Vector3.MoveTowards(transform.position, target, _velocidadMS * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) < 0.05F) {
            return true;
        }
        return false;
    }

    public void OnLocutando() {
        _locucionAudioSource.Play();
    }

    public void OnArrancando() {
        DesactivarMensajeSkip();
        // From now on, replays of this mission's voiceover can be skipped and show the skip hint.
        _mision._primeraVezLocucion = false;
        StartCoroutine(Salida());
    }

    void CambiarEnabled(bool enable) {
        foreach (var item in _renderer) {
            item.enabled = enable;
        }
    }

    void OnDestroy() {
        if (LanguageManager.HasInstance) {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    void OnChangeLanguage(LanguageManager languageManager) {
        string language = languageManager.CurrentlyLoadedCulture.languageCode;
        // Language codes other than "en" and "es" leave Idioma at its previous value.
        switch(language) {
            case "en": {
                    _anim.SetInteger("Idioma", 0);
                    break;
                }
            case "es": {
                    _anim.SetInteger("Idioma", 1);
                    break;
                }
        }
    }
}
