/*
 * Plays a sequence of instruction windows on Start. Each Animator's "Open" bool is set for
 * _tiempoVentana seconds and cleared before the next window opens. After the last one closes, it
 * waits for that Animator to reach "Close" and then starts _mision.
 */
using UnityEngine;
using System.Collections;

public class Instrucciones : MonoBehaviour {
    public Animator[] _ventanas;
    public Mision _mision;

    public int _ventanaActual;
    public float _tiempoVentana = 10;

    void Start() {
        StartCoroutine(RecorrerVentanas());
    }

    public IEnumerator RecorrerVentanas() {
        _ventanaActual = 0;
        // Expects at least one window, because index 0 is read before the loop checks the length.
        Mostrar(_ventanas[_ventanaActual]);
        while (_ventanaActual < _ventanas.Length) {
            yield return new WaitForSeconds(_tiempoVentana);
            Ocultar(_ventanas[_ventanaActual]);
            // Leaves one frame between closing a window and opening the next.
            yield return new WaitForEndOfFrame();
            _ventanaActual++;
            if (_ventanaActual < _ventanas.Length) {
                Mostrar(_ventanas[_ventanaActual]);
            }
        }
        StartCoroutine(IniciarMision());
    }

    void Mostrar(Animator ventana) {
        ventana.SetBool("Open", true);
    }

    void Ocultar(Animator ventana) {
        ventana.SetBool("Open", false);
    }

    IEnumerator IniciarMision() {
        // Polls once per frame; if the last Animator never reaches a state named "Close", the
        // mission never starts.
        while (!_ventanas[_ventanas.Length - 1].GetCurrentAnimatorStateInfo(0).IsName("Close")) {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();
        _mision.Iniciar();
    }
}
