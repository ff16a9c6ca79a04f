/*
 * Timed target mission. Iniciar resets the hit count, starts the countdown, makes every child
 * target breakable and shows the shooting hint. Each destroyed target arrives through
 * DianaDestruida, the message Diana sends, which updates the "hit/goal" text and marks the mission
 * passed at the goal. A timeout fails the mission. Failure clears the texts, resets the targets
 * and leaves them unbreakable until the next start.
 */
using UnityEngine;

public class MisionDianas : Mision {
    public TextMesh _text;
    public TextMesh _textoTiempo;
    DronEntrenamiento01DianaTutorial[] _dianas;
    public int _dianasObjetivo;
    public int _dianasAlcanzadas;
    public GameObject _shotMsg;

    public float _tiempoLimite = 10;
    float _tiempoLimiteTranscurrido;
    bool _start;
    public PlayerControl.ControlMode _controlMode = PlayerControl.ControlMode.Vuelo;

    void Start() {
        // Calls base.Start so the references are filled and auto-start still works.
        base.Start();
        _dianas = GetComponentsInChildren<DronEntrenamiento01DianaTutorial>();
    }

    void Update() {
        if (_terminada == false) {
            if (_start) {
                if (_tiempoLimiteTranscurrido > 0) {
                    _tiempoLimiteTranscurrido -= Time.deltaTime;
                    if (_tiempoLimiteTranscurrido <= 0) {
                        if (_textoTiempo != null) {
                            _textoTiempo.text = "000";
                        }
                        _misionSuperada = false;
                        Fracaso();
                    } else if (_textoTiempo != null) {
                        // Whole seconds with three digits, so 12.3 seconds left shows "012".
                        _textoTiempo.text = _tiempoLimiteTranscurrido.ToString("000");
                    }
                }
            }
        }
    }

    public void DianaDestruida() {
        _dianasAlcanzadas++;
        // With _dianasObjetivo at 3, the third hit sets it; further hits keep counting.
        if (_dianasAlcanzadas >= _dianasObjetivo) {
            _misionSuperada = true;
        }
        ModificarTextUI(string.Empty + _dianasAlcanzadas + "/" + _dianasObjetivo);
    }

    public override void Iniciar() {
        base.Iniciar();
        // Starts as failed, so passing needs the goal reached and then the finish trigger before
        // time runs out.
        _misionSuperada = false;
        _dianasAlcanzadas = 0;
        _tiempoLimiteTranscurrido = _tiempoLimite;
        _player.CambiarModo(_controlMode);
        _start = true;
        ModificarTextUI(string.Empty + _dianasAlcanzadas + "/" + _dianasObjetivo);
        SetDianasRompibleState(true);
        if (_shotMsg != null) {
            _shotMsg.SetActive(true);
        }
    }

    void SetDianasRompibleState(bool state) {
        foreach (var item in _dianas) {
            item._rompible = state;
        }
    }

    public override void Fracaso() {
        // The base runs first and starts the retry coroutine before the targets are reset.
        base.Fracaso();
        ModificarTextUI(string.Empty);
        if (_textoTiempo != null) {
            _textoTiempo.text = string.Empty;
        }
        _start = false;
        foreach (var item in _dianas) {
            item.Reiniciar();
        }
        SetDianasRompibleState(false);
        if (_shotMsg != null) {
            _shotMsg.SetActive(false);
        }
    }

    public override void Exito() {
        base.Exito();
        ModificarTextUI(string.Empty);
        if (_textoTiempo != null) {
            _textoTiempo.text = string.Empty;
        }
    }

    void ModificarTextUI(string s) {
        if (_text != null) {
            _text.text = s;
        }
    }
}
