/*
 * Timed mission with vehicles. Iniciar sets the player's energy to 25, starts the countdown and
 * starts every child vehicle. A timeout fails the mission and sends the vehicles back to their
 * start. Success restores the energy captured in Start and destroys the mission object five
 * seconds later.
 */
using UnityEngine;

public class MisionCoches : Mision {
    public TextMesh _text;
    public float _tiempoLimite = 10;
    float _tiempoLimiteTranscurrido;
    bool _start;
    public Vehiculos[] _vehiculos;
    float _energiaInicial;

    public void Start() {
        // base.Start runs first, so _player is set before its energy is read.
        base.Start();
        _energiaInicial = _player._Energia;
        _vehiculos = GetComponentsInChildren<Vehiculos>();
    }

    void Update() {
        if (_terminada == false) {
            if (_start) {
                if (_tiempoLimiteTranscurrido > 0) {
                    _tiempoLimiteTranscurrido -= Time.deltaTime;
                    if (_tiempoLimiteTranscurrido <= 0) {
                        if (_text != null) {
                            // Shows "0,00" once the point is swapped for a comma.
                            _text.text = "0.00".Replace(".", ",");
                        }
                        _misionSuperada = false;
                        Fracaso();
                    } else if (_text != null) {
                        // Whole seconds, so 9.4 seconds left shows "009".
                        _text.text = _tiempoLimiteTranscurrido.ToString("000").Replace(".", ",");
                    }
                }
            }
        }
    }

    public override void Iniciar() {
        _player._Energia = 25;
        _tiempoLimiteTranscurrido = _tiempoLimite;
        _misionSuperada = true;
        _player.CambiarModo(PlayerControl.ControlMode.Vuelo);
        _start = true;
        if (_text != null) {
            _text.text = _tiempoLimite.ToString("000").Replace(".", ",");
        }
        // The vehicles start before base.Iniciar sets the speed and starts the first Aro.
        ArrancarCoches();
        base.Iniciar();
    }

    public override void Fracaso() {
        Debug.Log("Fracaso yo.");
        _start = false;
        if (_text != null) {
            _text.text = string.Empty;
        }
        base.Fracaso();
        DevolverCochesInicio();
    }

    public override void Exito() {
        // Energy goes back to its Start value; on failure it is not restored, and the next Iniciar
        // sets 25 again.
        _player._Energia = _energiaInicial;
        base.Exito();
        if (_text != null) {
            _text.text = string.Empty;
        }
        Destroy(gameObject, 5);
    }

    void DevolverCochesInicio() {
        Debug.Log("DEvolver coches.");
        foreach (var item in _vehiculos) {
            item.VolverInicio();
        }
    }

    void ArrancarCoches() {
        foreach (var item in _vehiculos) {
            item.Activar();
        }
    }
}
