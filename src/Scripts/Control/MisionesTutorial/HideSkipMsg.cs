/*
 * Deactivates its object _tiempoMostrado seconds after each activation. Deactivation stops the
 * coroutine, so every activation starts a fresh timer.
 */
using UnityEngine;
using System.Collections;

public class HideSkipMsg : MonoBehaviour {
    public float _tiempoMostrado = 5;


    void OnEnable() {
        StartCoroutine(Esconder());
    }

    IEnumerator Esconder() {
        yield return new WaitForSeconds(_tiempoMostrado);
        gameObject.SetActive(false);
    }
}
