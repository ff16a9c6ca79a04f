/*
 * Timed mission. Iniciar resets the countdown, switches the player to the configured control mode
 * and starts ticking, and Update counts down each frame and fails the mission when time runs out.
 * The text shows whole seconds, with commas in place of points, and Fracaso and Exito clear it
 * around the base mission flow.
 */
using UnityEngine;

public class CuentaAtras : Mision {
    public TextMesh _text;
    public float _tiempoLimite = 10;
    float _tiempoLimiteTranscurrido;
    bool _start;
    public PlayerControl.ControlMode _controlMode = PlayerControl.ControlMode.Vuelo;

    void Update() {
        if (_terminada == false) {
            if (_start) {
                // Only ticks while time remains, so after reaching zero and failing, the countdown
                // stays idle until Iniciar refills it.
                if (_tiempoLimiteTranscurrido > 0) {
                    _tiempoLimiteTranscurrido -= Time.deltaTime;
                    if (_tiempoLimiteTranscurrido <= 0) {
                        ModificarTextUI("000");
                        _misionSuperada = false;
                        Fracaso();
                    } else {
                        // The format "000" rounds to whole seconds with three digits, so 7.6
                        // seconds remaining shows "008".
                        ModificarTextUI(_tiempoLimiteTranscurrido.ToString("000"));
                    }
                }
            }
        }
    }
    public override void Iniciar() {
        base.Iniciar();
        _tiempoLimiteTranscurrido = _tiempoLimite;
        _misionSuperada = true;
        _player.CambiarModo(_controlMode);
        _start = true;
        ModificarTextUI(_tiempoLimite.ToString("000"));
    }

    void ModificarTextUI(string s) {
        if (_text != null) {
            _text.text = s.Replace(".", ",");
        }
    }

    public override void Fracaso() {
        base.Fracaso();
        ModificarTextUI(string.Empty);
        _start = false;
        // This is set after base.Fracaso has started its retry coroutine, which reads
        // _ordenLocucion when it later calls IniciarInstruccion. The retry therefore plays
        // voiceover 1, and later failures report 1 to analytics.
        _ordenLocucion = 1;
    }

    public override void Exito() {       
        ModificarTextUI(string.Empty);
        base.Exito();
    }
}
