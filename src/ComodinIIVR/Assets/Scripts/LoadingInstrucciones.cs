/*
 * Instruction slideshow shown before the Tutorial scene loads. MostrarInstruccionesYCargarEscena
 * is a public coroutine that another caller must start. It shows up/down steering, then left/right
 * steering, then an energy screen that blinks between OK and danger. Next comes either one gamepad
 * page or four touchpad pages, depending on ManagerGamepadChecker, and finally Tutorial loads
 * asynchronously. Every page change fades out, swaps objects while the view is dark, then fades
 * back in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingInstrucciones : MonoBehaviour {

    public VRStandardAssets.Utils.VRCameraFade m_CameraFade;
    public GameObject _loading;
    public GameObject _instruccion_gamepad;
    public GameObject _instruccion_L_R;
    public GameObject _instruccion_U_D;
    public GameObject _instruccionEnergia;
    public GameObject _energiaOK;
    public GameObject _energiaDanger;
    public GameObject _touchpadShot;
    public GameObject _touchpadShot2;
    public GameObject _touchpadSlowDown;
    public GameObject _touchpadSpeedUp;

    public IEnumerator MostrarInstruccionesYCargarEscena()
    {
        _instruccion_U_D.SetActive(true);

        // The loading indicator is hidden during the instructions and shown again just before the
        // scene load.
        _loading.SetActive(false);

        yield return new WaitForSeconds(5f);

        // Each fade lasts 0.2 s and is awaited, so objects change only while the view is faded
        // out.
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.2f, true));

        _instruccion_U_D.SetActive(false);
        _instruccion_L_R.SetActive(true);

        yield return StartCoroutine(m_CameraFade.BeginFadeIn(0.2f, true));

        yield return new WaitForSeconds(5f);

        yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.2f, true));

        _instruccion_L_R.SetActive(false);
        _instruccionEnergia.SetActive(true);
        _energiaOK.SetActive(true);

        yield return StartCoroutine(m_CameraFade.BeginFadeIn(0.2f, true));



        // Energy cycle: OK, danger, OK, danger, OK, each held 2 s, for 10 s in total.
        yield return new WaitForSeconds(2f);

        _energiaOK.SetActive(false);
        _energiaDanger.SetActive(true);

        yield return new WaitForSeconds(2f);

        _energiaOK.SetActive(true);
        _energiaDanger.SetActive(false);

        yield return new WaitForSeconds(2f);

        _energiaOK.SetActive(false);
        _energiaDanger.SetActive(true);

        yield return new WaitForSeconds(2f);


        _energiaOK.SetActive(true);
        _energiaDanger.SetActive(false);
        yield return new WaitForSeconds(2f);



        // The flag is read from a component on the object kept between scenes. The gamepad path is
        // one 6 s page and the touchpad path is four 5 s pages, so holds total 26 s or 40 s, plus
        // the fades.
        if (SingletonEntreEscenas.Instance.GetComponent<ManagerGamepadChecker>()._hayGamepad)
        {
            yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.2f, true));

            // _energiaOK is still active from the last blink step, so it is hidden along with the
            // energy screen.
            _instruccionEnergia.SetActive(false);
            _energiaOK.SetActive(false);
            _instruccion_gamepad.SetActive(true);

            yield return StartCoroutine(m_CameraFade.BeginFadeIn(0.2f, true));

            yield return new WaitForSeconds(6f);



            yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.2f, true));


            _instruccion_gamepad.SetActive(false);
            _loading.SetActive(true);


            yield return StartCoroutine(m_CameraFade.BeginFadeIn(0.2f, true));
        }
        else
        {

            yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.2f, true));




            _instruccionEnergia.SetActive(false);
            _energiaOK.SetActive(false);
            _touchpadShot.SetActive(true);

            yield return StartCoroutine(m_CameraFade.BeginFadeIn(0.2f, true));

            yield return new WaitForSeconds(5f);

            yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.2f, true));

            _touchpadShot.SetActive(false);
            _touchpadShot2.SetActive(true);

            yield return StartCoroutine(m_CameraFade.BeginFadeIn(0.2f, true));

            yield return new WaitForSeconds(5f);

            yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.2f, true));
            _touchpadShot2.SetActive(false);
            _touchpadSlowDown.SetActive(true);

            yield return StartCoroutine(m_CameraFade.BeginFadeIn(0.2f, true));

            yield return new WaitForSeconds(5f);

            yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.2f, true));
            _touchpadSlowDown.SetActive(false);
            _touchpadSpeedUp.SetActive(true);

            yield return StartCoroutine(m_CameraFade.BeginFadeIn(0.2f, true));

            yield return new WaitForSeconds(5f);

            yield return StartCoroutine(m_CameraFade.BeginFadeOut(0.2f, true));
            _touchpadSpeedUp.SetActive(false);
            _loading.SetActive(true);


            yield return StartCoroutine(m_CameraFade.BeginFadeIn(0.2f, true));



        }







        AsyncOperation async = SceneManager.LoadSceneAsync("Tutorial");
        // Yields each frame until the asynchronous load of Tutorial reports it is done.
        while (!async.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
    }

}
