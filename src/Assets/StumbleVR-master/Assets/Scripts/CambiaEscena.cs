using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// Goes to _escena via "LoadingScreen" after a fade-out, on a timer, on input, or both.
/// </summary>
public class CambiaEscena : MonoBehaviour {

    public string _escena;
    public float _tiempoDeCambio;
    [SerializeField] private VRCameraFade m_CameraFade;
    public bool _conBoton = false;

    private IEnumerator Start()
    {
        // Zero or less disables the timed change, leaving only the input path.
        if (_tiempoDeCambio > 0)
        {
            yield return new WaitForSeconds(_tiempoDeCambio);

            // If this camera is already fading, ignore this request.
            if (m_CameraFade.IsFading)
            {
                yield break;
            }

            // Pass true to indicate that this script should control the scene fading.
            yield return StartCoroutine(m_CameraFade.BeginFadeOut(true));
            // Must have added Sene to build scenes list
            LoadingManager._escenaACargar = _escena;
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScreen", UnityEngine.SceneManagement.LoadSceneMode.Single);
            
        }
    }

    void Update()
    {
        // Repeated presses each start a coroutine; the IsFading check drops those that arrive
        // during a fade.
        if (_conBoton && (Input.GetButtonUp("Fire1") || Input.GetButtonDown("RightShoulder") || GvrController.TouchDown))
            StartCoroutine(CambiarEscena());
    }

    IEnumerator CambiarEscena()
    {
        // If this camera is already fading, ignore this request.
        if (m_CameraFade.IsFading)
        {
            yield break;
        }

        // Pass true to indicate that this script should control the scene fading.
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(true));
        // Must have added Sene to build scenes list
        LoadingManager._escenaACargar = _escena;
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScreen", UnityEngine.SceneManagement.LoadSceneMode.Single);
    }
}
