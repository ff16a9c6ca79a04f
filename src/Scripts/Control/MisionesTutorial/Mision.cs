/*
 * Base tutorial mission that holds the flow every mission shares. IniciarInstruccion makes this
 * the current mission for the player and the instructor and has the instructor play its voiceover.
 * The instructor then calls Iniciar, which sets the player's speed and starts the first Aro.
 * Entering this object's trigger ends the mission: Exito if _misionSuperada is set, otherwise
 * Fracaso, which fades out, resets the player, shows the failure image and replays the
 * instruction. Exito hands over to _siguienteMision and disables this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using VRStandardAssets.Utils;

public class Mision : MonoBehaviour {
    [HideInInspector]
    public PlayerControl _player;
    [HideInInspector]
    public InstructorTutorial _instructor;
    public Mision _siguienteMision;
    [HideInInspector]
    [SerializeField]
    protected VRCameraFade m_CameraFade;
    public bool _playAutomatically;
    public Transform _posicionInicial;
    public float _velocidad;
    protected bool _terminada;
    public int _ordenLocucion;
    public Image _fracasoTexto;
    public CompuertaTuto _compuertaTrasera;
    public bool _misionSuperada = true;
    public bool _primeraVezLocucion = true;

    public void Start() {
        _player = ManagerReferencias.instance._playerControl;
        _instructor = ManagerReferencias.instance._instructor;
        m_CameraFade = ManagerReferencias.instance._cameraFade;
        if (_playAutomatically) {
            IniciarInstruccion();
        }
    }

    public void IniciarInstruccion() {
        _player._misionActual = this;
        _instructor._mision = this;
        _instructor._ordenLocucion = _ordenLocucion;
        // _ordenLocucion must be a valid index into ListaLocuciones._locuciones.
        _instructor.GetComponent<AudioSource>().clip = ListaLocuciones.instance._locuciones[_ordenLocucion];
        _instructor.PlayLocution();
    }

    void OnTriggerEnter(Collider other) {
        // Unity still delivers trigger messages to disabled behaviours, so this check is what
        // makes Exito's enabled = false stop further handling.
        if (enabled) {
            if (_misionSuperada) {
                Exito();
            } else {
                Fracaso();
            }
        }
    }

    public virtual void Fracaso() {
        Debug.Log("Fracaso de: " + gameObject.name + " " + _ordenLocucion);

        Analytics.CustomEvent("MisionTutorialFracaso2",
            new Dictionary<string, object>
            {
                { "mision_number", "Tutorial_" + _ordenLocucion },
                { "z_position", (int)_player.transform.position.z },
            });

        StartCoroutine(FracasoCoroutine());
    }

    IEnumerator FracasoCoroutine() {
        _player.CambiarModo(PlayerControl.ControlMode.NoControl);
        // Random.Range with ints excludes the maximum, so any one of the failure clips can be
        // picked.
        _instructor._locucionAudioSource.clip = ListaLocuciones.instance._fracasos[UnityEngine.Random.Range(0, ListaLocuciones.instance._fracasos.Length)];
        _instructor._locucionAudioSource.Play();
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(.2F, false));
        // The player is moved while the screen is faded out.
        _player.transform.position = _posicionInicial.transform.position;
        _fracasoTexto.enabled = true;
        // The failure image stays for 4 seconds, then the screen fades back in over 0.6 s before
        // the instruction replays.
        yield return new WaitForSeconds(4);
        _fracasoTexto.enabled = false;
        yield return StartCoroutine(m_CameraFade.BeginFadeIn(.6F, false));
        IniciarInstruccion();
    }

    public virtual void Exito() {
        Debug.Log("Exito de: " + gameObject.name);
        _player.CambiarModo(PlayerControl.ControlMode.NoControl);
        if (_siguienteMision != null) {
            // The next mission's voiceover starts before this one disables itself.
            _siguienteMision.IniciarInstruccion();
        }
        enabled = false;
        Analytics.CustomEvent("MisionTutorialCompletada2",
            new Dictionary<string, object>
            {
                { "mision_number", "Tutorial_" + _ordenLocucion }
            });
        if (_compuertaTrasera != null) {
            _compuertaTrasera.Cerrar();
        }
    }

    public virtual void Iniciar() {
        _player.ModificarVelocidad(_velocidad);
        // Searches depth-first, including this object; only the first Aro found is started.
        Aro primerAro = GetComponentInChildren<Aro>();
        if (primerAro != null) {
            primerAro.Iniciar();
        }
    }
}
