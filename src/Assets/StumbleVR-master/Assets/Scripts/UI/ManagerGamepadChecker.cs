using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Gestiona si el gamepad está cargado o no.
/// Si lo está, carga el Menú.
/// </summary>

public class ManagerGamepadChecker : MonoBehaviour
{

    public bool _hayGamepad;
    public string _gamepadWarningMsg = "GamepadWarning";
    bool _cambiandoEscena;

    // Update is called once per frame
    void Update()
    {
        // Bitmask test: true when Gamepad is among the connected controllers, whatever else is
        // also connected.
        if ((OVRInput.GetConnectedControllers() & OVRInput.Controller.Gamepad) != 0)
        {
            // _gamepadWarningMsg holds a scene name; the switch to "Menu" happens only from that
            // scene.
            if (SceneManager.GetActiveScene().name == _gamepadWarningMsg && !_cambiandoEscena) 
                StartCoroutine(CambiarEscena("Menu"));
            _hayGamepad = true;
        }
        else
        {
            _hayGamepad = false;
        }
    }

    IEnumerator CambiarEscena(string escena)
    {
        VRStandardAssets.Utils.VRCameraFade m_CameraFade = ManagerReferencias.instance._cameraFade;
        // If this camera is already fading, ignore this request.
        if (m_CameraFade.IsFading)
        {
            yield break;
        }
        // Set before the first yield, so the checks in later frames start no second coroutine.
        _cambiandoEscena = true;

        yield return new WaitForSeconds(2f);

        // Pass true to indicate that this script should control the scene fading.
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(true));

        SceneManager.LoadScene(escena, LoadSceneMode.Single);
    }
}
