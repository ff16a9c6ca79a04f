using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ManagerPlatform : MonoBehaviour {

	// Use this for initialization
	void Start () {
        ActivarServiciosGoogle();

        StartCoroutine(LogIn());
    }

    void Update()
    {

    }

    /// <summary>
    /// InitializeInstance must run before Activate so the client uses this configuration, which
    /// enables Saved Games.
    /// </summary>
    public static void ActivarServiciosGoogle()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public IEnumerator LogIn()
    {

        yield return new WaitForSeconds(0.1f);

        // Both outcomes are only logged; local data is touched only after a successful sign-in.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("Login Sucess");

                Debug.Log("Nombre de usuario: " + Social.localUser.userName);

                // Comprobar si el usuario es nuevo o no para guardar sus mejores puntuaciones (se ejecutará solo la vez que se encienda la build)
                ComprobarUsuarioNuevo();

            }
            else
            {
                Debug.Log("Login failed");

            }
        });
    }

    /// <summary>
    /// No "UserID" key means no account has been stored on this device yet.
    /// </summary>
    private void ComprobarUsuarioNuevo()
    {
        // Si el usuario es nuevo
        if(!PlayerPrefs.HasKey("UserID"))
        {
            GetUsuarioPrimerEncendido();
        }
        // Si es la primera vez que se enciende después de entrar con una cuenta
        else
            ComprobarCambioDeUsuario();
    }

    private void GetUsuarioPrimerEncendido()
    {
        PlayerPrefs.SetString("UserID", Social.localUser.id);
        PlayerPrefs.SetString("PlayerName", Social.localUser.userName);
        RellenarComprasAndRecords();
    }

    /// <summary>
    /// Only a different account id resets local data; the same id does nothing.
    /// </summary>
    private void ComprobarCambioDeUsuario()
    {
        // Si no he cargado todavía de la nube, es decir, no soy el mismo usuario que se guardó la última vez que inició sesión
        if (PlayerPrefs.GetString("UserID") != Social.localUser.id)
        {
            // DeleteAll clears every key, including "languageCode", "musicVolume" and "fxVolume",
            // not only game data.
            PlayerPrefs.DeleteAll(); // Borro todos los datos locales del último usuario y cargo los de la nube
            PlayerPrefs.SetString("UserID", Social.localUser.id);
            PlayerPrefs.SetString("PlayerName", Social.localUser.userName);
            RellenarComprasAndRecords();
            PlayerPrefs.Save();
        }
    }

    private void RellenarComprasAndRecords()
    {
        GameData gameData = new GameData();
        gameData.LoadGame();
    }
}
