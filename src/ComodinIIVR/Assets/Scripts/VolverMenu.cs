/*
 * Writes PlayerPrefs to disk when the scene starts. When Escape is pressed, it returns to the Menu
 * scene after a 0.5 s fade.
 */
using UnityEngine;
using System.Collections;
using VRStandardAssets.Utils;
using UnityEngine.SceneManagement;

public class VolverMenu : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        PlayerPrefs.Save();  
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine(CambiarEscena("Menu"));
        }
    }
    IEnumerator CambiarEscena(string escena)
    {
        VRCameraFade m_CameraFade = ManagerReferencias.instance._cameraFade;
        // Presses during a running fade are ignored, so repeated presses do not stack scene loads.
        if (m_CameraFade.IsFading)
        {
            yield break;
        }
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.5f, true));
        SceneManager.LoadScene(escena);
    }


}
