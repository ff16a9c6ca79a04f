/*
 * Final tutorial mission, passed by lasting until the timer ends. Iniciar starts the random block
 * creator, turns on the player's energy loss and counts down; reaching zero or the finish trigger
 * both count as success because _misionSuperada stays true. Failure turns energy loss off,
 * restores energy, resets the fog and stops block creation. Success skips the base chain: it
 * records the tutorial as finished in PlayerPrefs and loads _scenePosterior through the loading
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VRStandardAssets.Utils;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class MisionUltima : Mision {
    public TextMesh _text;
    public CintaTransportadoraBifurcacion _creadorBloquesRandom;

    public float _energiaInicial;

    public UnityEngine.UI.Image _exitoTexto;

    public float _tiempoLimite = 10;
    public float _perdidaEnergia = 25;
    float _tiempoLimiteTranscurrido;
    bool _start;
    public PlayerControl.ControlMode _controlMode = PlayerControl.ControlMode.Vuelo;
    public string _scenePosterior = "Menu";

    void Update() {
        if (_terminada == false) {
            if (_start) {
                if (_tiempoLimiteTranscurrido > 0) {
                    _tiempoLimiteTranscurrido -= Time.deltaTime;
                    if (_tiempoLimiteTranscurrido <= 0) {
                        // Shown as "0,00" after the comma swap.
                        ModificarTextUI("0.00");
                        _misionSuperada = true;
                        Exito();
                    } else {
                        ModificarTextUI(_tiempoLimiteTranscurrido.ToString("000"));
                    }
                }
            }
        }
    }

    public override void Iniciar() {
        base.Iniciar();
        _creadorBloquesRandom.StartManual();
        _tiempoLimiteTranscurrido = _tiempoLimite;
        _misionSuperada = true;
        // Energy loss is active only while this mission runs; Fracaso sets it back to 0 and each
        // retry's Iniciar turns it on again.
        _player._perdidaEnergia = _perdidaEnergia;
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
        _player._perdidaEnergia = 0;
        _player._Energia = _energiaInicial;
        FogManager fog = ManagerReferencias.instance._fogManager;
        fog.ReiniciarFog();
        _creadorBloquesRandom.DetenerCreacion();
        ModificarTextUI(string.Empty);
        _start = false;
    }

    public override void Exito() {
        ModificarTextUI(string.Empty);
        // Does not call base.Exito, so there is no next mission, rear gate or disabling; the
        // completion event is sent here instead.
        Analytics.CustomEvent("MisionTutorialCompletada2",
            new Dictionary<string, object>
            {
                { "mision_number", "Tutorial_" + _ordenLocucion }
            });
        StartCoroutine(ExitoCoroutine());
    }

    IEnumerator ExitoCoroutine() {
        _player.CambiarModo(PlayerControl.ControlMode.NoControl);
        _instructor._locucionAudioSource.clip = ListaLocuciones.instance._exitos[2];
        _instructor._locucionAudioSource.Play();
        // Stores 1 under "TutoTerminado" and writes the preferences to disk before the fade
        // starts.
        PlayerPrefs.SetInt("TutoTerminado", 1);
        PlayerPrefs.Save();
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(.2F, false));
        _player.transform.position = _posicionInicial.transform.position;
        _exitoTexto.enabled = true;
        yield return new WaitForSeconds(4);
        _exitoTexto.enabled = false;
        // The target scene is handed over through LoadingManager._escenaACargar before switching
        // to "LoadingScreen", which replaces the current scene.
        LoadingManager._escenaACargar = _scenePosterior;
        SceneManager.LoadScene("LoadingScreen", LoadSceneMode.Single);
    }
}
