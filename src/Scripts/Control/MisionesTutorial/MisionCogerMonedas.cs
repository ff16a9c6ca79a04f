/*
 * Coin collection mission. Each MonedaCogida call counts one coin and marks the mission passed
 * once the count reaches _monedasParaSuperar, showing "taken/needed". The finish trigger then
 * decides success, while failure zeroes the count and resets every coin.
 */
using UnityEngine;

public class MisionCogerMonedas : Mision {
    public int _monedasCogidas;
    public int _monedasParaSuperar;
    public TextMesh _text;
    Moneda[] _monedas;
    public PlayerControl.ControlMode _controlMode = PlayerControl.ControlMode.Vuelo;

    public void Start() {
        base.Start();
        _monedas = GetComponentsInChildren<Moneda>();
    }

    public override void Iniciar() {
        base.Iniciar();
        // Starts as failed, so reaching the finish without enough coins fails. When 5 are needed,
        // the 5th coin sets it true.
        _misionSuperada = false;
        _player.CambiarModo(_controlMode);
        ModificarTextUI(string.Empty + _monedasCogidas + "/" + _monedasParaSuperar);
    }

    void ModificarTextUI(string s) {
        if (_text != null) {
            _text.text = s;
        }
    }

    public void MonedaCogida() {
        _monedasCogidas++;
        if (_monedasCogidas >= _monedasParaSuperar) {
            _misionSuperada = true;
        }
        ModificarTextUI(string.Empty + _monedasCogidas + "/" + _monedasParaSuperar);
    }

    public override void Fracaso() {
        _monedasCogidas = 0;
        ModificarTextUI(string.Empty + _monedasCogidas + "/" + _monedasParaSuperar);
        foreach (var item in _monedas) {
            item.Reiniciar();
        }
        base.Fracaso();
    }

    public override void Exito() {
        ModificarTextUI(string.Empty);
        base.Exito();
    }
}
