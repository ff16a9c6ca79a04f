/*
 * A pickup that, when an object on the Player layer enters its trigger, hides its renderer,
 * disables its collider so it can't be counted twice, and notifies the MisionCogerMonedas on
 * itself or a parent. Reiniciar makes it visible and collectable again.
 */
using UnityEngine;

public class Moneda : MonoBehaviour {
    MisionCogerMonedas _mision;
    Renderer _renderer;
    Collider _collider;

    void Awake() {
        _mision = GetComponentInParent<MisionCogerMonedas>();
        _renderer = GetComponent<Renderer>();
        _collider = GetComponent<Collider>();
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player")) {
            _renderer.enabled = false;
            _collider.enabled = false;
            _mision.MonedaCogida();
        }
    }

    public void Reiniciar() {
        _renderer.enabled = true;
        _collider.enabled = true;
    }
}
