/*
 * Tests scene flow and menu input: the gamepad warning leading to the menu, scene buttons that
 * fade through a loading screen, Escape back to the menu, the tutorial instructions, VR pointer
 * hover and click, swipes in flight, and language choice. Scenes are registered with
 * Engine.RegisterScene as builder lambdas, which Escena wraps with a ManagerReferencias and a
 * camera fade. Campo sets non-public fields through reflection. Singleton builds the object meant
 * to persist across scenes: the Escenas test builds it before the first scene, and each Menu load
 * builds a duplicate to check that the duplicate is removed.
 */
using System;
using System.Globalization;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using VRStandardAssets.Utils;
using Xunit;

public class PruebasMenus : PruebaMotor
{
    /// <summary>
    /// Gives every scene a ManagerReferencias with a fade. extra gets that manager to wire the
    /// scene's other objects.
    /// </summary>
    static void Escena(Action<ManagerReferencias> extra = null)
    {
        ManagerReferencias referencias = Crear<ManagerReferencias>("ManagerReferencias");
        referencias._cameraFade = Crear<VRCameraFade>("Fundido");
        if (extra != null) extra(referencias);
    }

    /// <summary>
    /// Uses reflection with NonPublic | Instance on the runtime type, so a private field declared
    /// only in a base class isn't found. An unknown name makes GetField return null and SetValue
    /// throw.
    /// </summary>
    static void Campo(object objeto, string nombre, object valor)
    {
        objeto.GetType().GetField(nombre, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(objeto, valor);
    }

    /// <summary>
    /// The cross-scene object, carrying its singleton, gamepad checker and loading manager.
    /// </summary>
    static GameObject Singleton()
    {
        GameObject s = new GameObject("SingletonEntreEscenas");
        s.AddComponent<SingletonEntreEscenas>();
        s.AddComponent<ManagerGamepadChecker>();
        s.AddComponent<LoadingManager>();
        return s;
    }

    [Fact]
    public void Escenas()
    {
        ComprobarTutoTerminado tuto = null;
        BotonEscena aMision = null, aTutorial = null;
        BotonBuy comprar = null;
        LoadingInstrucciones instrucciones = null;
        GameObject segundoSingleton = null;
        // Counts Menu loads, to check the warning leads to the menu only once.
        int menus = 0;
        Engine.RegisterScene("GamepadWarning", () => Escena());
        Engine.RegisterScene("Menu", () => Escena(r =>
        {
            menus++;
            segundoSingleton = Singleton();
            tuto = Crear<ComprobarTutoTerminado>("Tuto");
            tuto._botonTrainingDay = new GameObject("TrainingDay");
            tuto._botonFinalTest = new GameObject("FinalTest");
            comprar = Crear<BotonBuy>("Comprar");
            comprar._playButton = new GameObject("Jugar");
            comprar._playButton.SetActive(false);
            aMision = Crear<BotonEscena>("AMision");
            aTutorial = Crear<BotonEscena>("ATutorial");
            foreach (BotonEscena b in new[] { aMision, aTutorial })
            {
                b._interactiveItems = b.gameObject.AddComponent<VRInteractiveItem>();
                Campo(b, "m_CameraFade", r._cameraFade);
                Campo(b, "m_SceneToLoad", b == aMision ? "Mision1" : "Tutorial");
            }
        }));
        Engine.RegisterScene("LoadingScreen", () => Escena(r =>
        {
            instrucciones = Crear<LoadingInstrucciones>("Instrucciones");
            instrucciones.m_CameraFade = r._cameraFade;
            // Each public GameObject field of LoadingInstrucciones gets a new object named after
            // the field, active only for _loading, so the later asserts have objects to check.
            foreach (var campo in typeof(LoadingInstrucciones).GetFields())
                if (campo.FieldType == typeof(GameObject))
                {
                    campo.SetValue(instrucciones, new GameObject(campo.Name));
                    ((GameObject)campo.GetValue(instrucciones)).SetActive(campo.Name == "_loading");
                }
            r._instrucciones = instrucciones;
        }));
        Engine.RegisterScene("Mision1", () => Escena(r => Crear<VolverMenu>("Volver")));
        Engine.RegisterScene("Tutorial", () => Escena(r =>
        {
            CambiaEscena cambia = Crear<CambiaEscena>("Cambia");
            cambia._escena = "Mision1";
            cambia._conBoton = true;
            Campo(cambia, "m_CameraFade", r._cameraFade);
        }));
        GameObject singleton = null;
        // The first singleton is built before any scene loads, and LoadSceneNow then opens the
        // warning.
        Engine.Build(() => singleton = Singleton());
        Engine.LoadSceneNow("GamepadWarning");

        // Con un gamepad (y el mando), el aviso da paso al menu una vez; el singleton sobrevive y el segundo se quita
        Engine.ConnectControllers(OVRInput.Controller.Gamepad | OVRInput.Controller.Remote);
        // With a gamepad and a remote connected, 9 s is enough to reach the menu. The first
        // singleton stays as Instance, and the one built by the menu is destroyed.
        Engine.StepSeconds(9);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, menus);
        Assert.True(singleton);
        Assert.Equal(singleton.GetComponent<SingletonEntreEscenas>(), SingletonEntreEscenas.Instance);
        Assert.False(segundoSingleton);
        // With the tutorial not finished, TrainingDay shows and FinalTest is hidden. Comprar hides
        // itself and shows its play button.
        Assert.True(tuto._botonTrainingDay.activeSelf && !tuto._botonFinalTest.activeSelf);
        Assert.True(comprar._playButton.activeSelf && !comprar.gameObject.activeSelf);

        // Un boton funde, pasa por la pantalla de carga y carga su escena
        aMision._interactiveItems.Click();
        // After the click, the fade leads to LoadingScreen within 0.6 s and to Mision1 1.1 s
        // later.
        Engine.StepSeconds(0.6f);
        Assert.Equal("LoadingScreen", SceneManager.GetActiveScene().name);
        Engine.StepSeconds(1.1f);
        Assert.Equal("Mision1", SceneManager.GetActiveScene().name);

        // Escape vuelve al menu
        PlayerPrefs.SetInt("TutoTerminado", 1);
        // With TutoTerminado set, the menu shows FinalTest instead of TrainingDay after Escape
        // returns to it.
        Engine.PressKey(KeyCode.Escape);
        Engine.StepSeconds(0.6f);
        Engine.ReleaseKey(KeyCode.Escape);
        Engine.Step();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(!tuto._botonTrainingDay.activeSelf && tuto._botonFinalTest.activeSelf);

        // Al tutorial, antes las instrucciones (las de gamepad)
        aTutorial._interactiveItems.Click();
        // On the way to Tutorial, the loading screen shows the up/down instruction, later the
        // gamepad one rather than the touchpad one, and loads Tutorial after about 30 s.
        Engine.StepSeconds(1);
        Assert.True(instrucciones._instruccion_U_D.activeSelf);
        Engine.StepSeconds(21);
        Assert.True(instrucciones._instruccion_gamepad.activeSelf);
        Assert.False(instrucciones._touchpadShot.activeSelf);
        Engine.StepSeconds(8);
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);

        // CambiaEscena cambia con un boton
        Engine.PressButton("RightShoulder");
        // With _conBoton set, holding RightShoulder for 3.2 s takes the tutorial to Mision1.
        Engine.StepSeconds(3.2f);
        Assert.Equal("Mision1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PunteroVRYDeslizamientos()
    {
        Mundo m = null;
        VRInteractiveItem item = null;
        MenuButtonSound sonido = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            m.jugador._mode = PlayerControl.ControlMode.Combate;
            ControlMenu control = Crear<ControlMenu>("ControlMenu");
            control.controllerPivot = new GameObject("Pivot");
            Campo(control, "m_VrInput", m.vrInput);
            // Excluding the player layer lets the pointer ray pass the Cuerpo box at z 5 and reach
            // the button at z 10.
            Campo(control, "m_ExclusionLayers", (LayerMask)(1 << Mundo.CapaPlayer));
            new GameObject("Cuerpo") { layer = Mundo.CapaPlayer }.AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 5);
            item = Crear<BoxCollider>("Boton").gameObject.AddComponent<VRInteractiveItem>();
            item.transform.position = new Vector3(0, 0, 10);
            sonido = item.gameObject.AddComponent<MenuButtonSound>();
            sonido._interactiveItem = item;
            sonido._audioSourceOver = Crear<AudioSource>("Over");
            sonido._audioSourceClick = Crear<AudioSource>("Click");
            sonido._audioSourceOver.clip = sonido._audioSourceClick.clip = AudioClip.Create("Beep", 44100, 1, 44100, false);
        });
        int clicks = 0;
        item.OnClick += () => clicks++;
        Engine.SetDaydream(true, Quaternion.identity);
        Engine.Step(2);
        // Pointing straight ahead hovers the button within two steps and plays the hover sound.
        Assert.True(item.IsOver && sonido._audioSourceOver.isPlaying);
        Engine.PressMouse(0);
        Engine.Step();
        Engine.ReleaseMouse(0);
        Engine.Step();
        // One press and release counts one click and plays the click sound.
        Assert.Equal(1, clicks);
        Assert.True(sonido._audioSourceClick.isPlaying);
        // Turning the pointer 90 degrees, or turning Daydream off, ends the hover.
        Engine.SetDaydream(true, Quaternion.Euler(0, 90, 0));
        Engine.Step();
        Assert.False(item.IsOver);
        Engine.SetDaydream(false, Quaternion.identity);
        Engine.Step();
        Assert.False(item.IsOver);
        // With _disabledEvents set, Click no longer raises OnClick, so the count stays at 1.
        item._disabledEvents = true;
        item.Click();
        Assert.Equal(1, clicks);

        // Deslizar a la derecha frena el vuelo de combate; a la izquierda lo suelta; en el touchpad, hacia arriba
        float z = m.jugador.transform.position.z;
        Engine.PressMouse(0);
        Engine.Step();
        Engine.SetMousePosition(new Vector3(1, 0, 0));
        Engine.ReleaseMouse(0);
        Engine.StepSeconds(1);
        // A mouse swipe to x 1 slows combat flight to 1–3 m in a second. Swiping back to 0
        // restores 9–11 m.
        Assert.InRange(m.jugador.transform.position.z - z, 1, 3);
        Engine.PressMouse(0);
        Engine.Step();
        Engine.SetMousePosition(Vector3.zero);
        Engine.ReleaseMouse(0);
        z = m.jugador.transform.position.z;
        Engine.StepSeconds(1);
        Assert.InRange(m.jugador.transform.position.z - z, 9, 11);
        // A vertical touch swipe from y 0.8 to 0.1 slows the flight to 1–3 m again.
        Engine.TouchDaydream(new Vector2(0.5f, 0.8f));
        Engine.Step();
        Engine.TouchDaydream(new Vector2(0.5f, 0.1f));
        Engine.ReleaseDaydreamTouch();
        z = m.jugador.transform.position.z;
        Engine.StepSeconds(1);
        Assert.InRange(m.jugador.transform.position.z - z, 1, 3);
    }

    [Fact]
    public void Idioma()
    {
        // The current culture is saved and set to es-ES, and it is restored in finally so later
        // tests don't run under it.
        CultureInfo cultura = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("es-ES");
        try
        {
            Mundo m = null;
            LocalizationManager localizacion = null;
            Engine.Build(() =>
            {
                m = Mundo.Crear(true);
                localizacion = Crear<LocalizationManager>("Localizacion");
                m.CrearInstructor();
                m.CrearMision<CuentaAtras>("Mision", Vector3.zero);
                foreach (string codigo in new[] { "en", "es" })
                    Crear<UnityEngine.UI.Button>(codigo).gameObject.AddComponent<BotonIdiomaSeleccionado>()._languageCode = codigo;
            });
            Engine.Step();
            Animator instructor = m.instructor.GetComponent<Animator>();
            // Under es-ES the first run picks "es": it is saved, the instructor's Idioma is 1, the
            // voice clips are the _es ones and the "es" button is selected.
            Assert.Equal("es", PlayerPrefs.GetString("languageCode"));
            Assert.Equal(1, instructor.GetInteger("Idioma"));
            Assert.Equal("Locucion01_es", m.locuciones._locuciones[1].name);
            Assert.Equal("es", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);

            // Switching to "en" saves it, sets Idioma to 0 and loads the _en clips in the same
            // call.
            LanguageManager.Instance.ChangeLanguage("en");
            Assert.Equal("en", PlayerPrefs.GetString("languageCode"));
            Assert.Equal(0, instructor.GetInteger("Idioma"));
            Assert.Equal("Locucion01_en", m.locuciones._locuciones[1].name);

            // Las siguientes veces manda el idioma guardado
            UnityEngine.Object.Destroy(localizacion.gameObject);
            Engine.Step();
            LanguageManager.Instance.ChangeLanguage("es");
            Engine.Build(() => Crear<LocalizationManager>("Localizacion"));
            Assert.Equal("en", LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);
        }
        finally
        {
            CultureInfo.CurrentCulture = cultura;
        }
    }
}
