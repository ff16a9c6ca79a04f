/*
 * Scene-change button. A gaze click, or a UI call to ActivateButtonUI, fades the camera out and
 * then loads m_SceneToLoad. The load happens either directly or through the LoadingScreen scene,
 * depending on _loadingScreen.
 */
using UnityEngine;
using System.Collections;
using VRStandardAssets.Utils;
using UnityEngine.SceneManagement;

public class BotonEscena : MonoBehaviour {

    [SerializeField]
    private string m_SceneToLoad; 
    [SerializeField] 
    private VRCameraFade m_CameraFade;
    public VRInteractiveItem _interactiveItems;
    private Renderer _renderer;
    public bool _loadingScreen = true;

    // Use this for initialization
    void Start () {
        _renderer = GetComponent<Renderer>();
    }

    private void OnEnable()
    {
        if (_interactiveItems)
        {
            _interactiveItems.OnClick += HandleClick;
        }
    }


    void OnDisable()
    {
        if (_interactiveItems)
        {
            _interactiveItems.OnClick -= HandleClick;
        }
    }

    private void HandleClick()
    {
        StartCoroutine(ActivateButton());
    }

    public void ActivateButtonUI()
    {
        StartCoroutine(ActivateButton());
    }

    private IEnumerator ActivateButton()
    {
        // Clicks during any running fade are ignored, which keeps repeated clicks from starting a
        // second fade and load.
        if (m_CameraFade.IsFading)
        {
            yield break;
        }



        // Waits for the full 0.5 s fade-out to finish before any load starts.
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.5f, true));

        if(_loadingScreen)
        {
            // A static field keeps the target name across the scene change, so it must be set
            // before LoadScene is called.
            LoadingManager._escenaACargar = m_SceneToLoad;
            SceneManager.LoadScene("LoadingScreen");
        }
        else
        {
            SceneManager.LoadScene(m_SceneToLoad);
        }        
    }
}
