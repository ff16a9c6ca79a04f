/*
 * Combat state for a drone that stays in place. Each LateUpdate it faces the player and runs the
 * same alternating-cannon timer as the moving variant; the timer sets animator triggers, and
 * bullets come from the base InstanciaDisparo.
 */
using UnityEngine;

public class CombatirDronEntrenamientoEstatico : CombatirDronEntrenamiento
{
    public CombatirDronEntrenamientoEstatico(DronEntrenamiento01Estatico stp)
    {
        _dron = stp;
        _distanciaCombate = _dron._distanciaAlPlayer;
        _jugador = _dron._playerControl;
        _animador = _dron._anim;
        _cadencia = stp._velocidadAtaque;
        _bala = stp._bala;
        _canionRight = stp._canionRight;
        _canionLeft = stp._canionLeft;
    }
    public override void UpdateState()
    {
    }
    public override void LateUpdateState()
    {
        _dron.transform.LookAt(_jugador.transform.position);
        Ataque();
    }

    void Ataque()
    {
        // With _cadencia 0.5 at 60 fps the timer passes 0.5 after about 31 frames. It then resets
        // to 0, and this frame's delta is added to it.
        if(_tiempoEntreDisparos > _cadencia)
        {
            if (_disparandoCanionDerecho)
                _animador.SetTrigger("DispararRight");
            else
                _animador.SetTrigger("DispararLeft");

            _disparandoCanionDerecho =! _disparandoCanionDerecho;
            _tiempoEntreDisparos = 0;
        }
        _tiempoEntreDisparos += Time.deltaTime;
        _tiempoEntreDisparos = Mathf.Min(_tiempoEntreDisparos, _cadencia + 1);
    }

    public override void Entrada()
    {
        // Unparents the drone when combat begins.
        _dron.transform.parent = null;
    }

    public override void Salida()
    {

    }
}
