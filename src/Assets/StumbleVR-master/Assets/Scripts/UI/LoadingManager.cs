using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour {

    /// <summary>
    /// Static so it survives the scene switch; the caller sets it before "LoadingScreen" loads.
    /// </summary>
    public static string _escenaACargar;
    private GameObject _loading;

	// Use this for initialization
	void Start () {
        SceneManager.sceneLoaded += LoadNextScene;
    }

    void LoadNextScene(Scene scene, LoadSceneMode mode)
    {
        // sceneLoaded fires for every scene load; only loads that leave "LoadingScreen" active go
        // on.
        if (SceneManager.GetActiveScene().name == "LoadingScreen")
        {
            // El chop de realidad virtual evita mirar abajo para iniciar. Así que no se verá el texto de "iniciar partida" en el tutorial.
            if(_escenaACargar == "Tutorial")
                StartCoroutine(ManagerReferencias.instance._instrucciones.MostrarInstruccionesYCargarEscena());
            else StartCoroutine(CargarEscena());
        }
    }

    void CargarEscenaSinAsync()
    {
        SceneManager.LoadScene(_escenaACargar);
    }

    IEnumerator CargarEscena()
    {
        // Keeps the loading screen shown at least one second before the load begins.
        yield return new WaitForSeconds(1);
        AsyncOperation async = SceneManager.LoadSceneAsync(_escenaACargar);
        while(async.isDone == false)
        {
            yield return new WaitForEndOfFrame();
        }
    }
}
