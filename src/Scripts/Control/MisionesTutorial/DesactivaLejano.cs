/*
 * Shows this object's child renderers only while the player is within _distancia along the z axis.
 * Start hides them all, and Update toggles them only when the near/far state held in _activado
 * changes. Renderers whose material name contains "Default" or whose object name contains "Dummy"
 * stay hidden.
 */
using UnityEngine;
using System;
using System.Linq;

public class DesactivaLejano : MonoBehaviour {
    PlayerControl _player;
    public float _distancia;
    Renderer[] _renderesHijos;
    bool _activado;

    void Start() {
        _player = ManagerReferencias.instance._playerControl;
        _renderesHijos = GetComponentsInChildren<Renderer>();
        foreach (var item in _renderesHijos) {
            item.enabled = false;
        }
    }

    void Update() {
        // Only z is compared: an object at z 100 with the player at z 60 and _distancia 50 gives
        // 40 < 50, so the renderers show.
        if (Mathf.Abs(transform.position.z - _player.transform.position.z) < _distancia) {
            if (_activado == false) {
                foreach (var item in _renderesHijos) {
                    if (!item.material.name.Contains("Default") && !item.gameObject.name.Contains("Dummy")) {
                        item.enabled = true;
                    }
                }
                _activado = true;
            }
        } else {
            if (_activado == true) {
                foreach (var item in _renderesHijos) {
                    item.enabled = false;
                }
                _activado = false;
            }
        }
    }
}
