using System;
using System.Globalization;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using VRStandardAssets.Utils;
using Xunit;

public class PruebasMenus : PruebaMotor
{
    static void Escena(Action<ManagerReferencias> extra = null)
    {
        ManagerReferencias referencias = Crear<ManagerReferencias>("ManagerReferencias");
        referencias._cameraFade = Crear<VRCameraFade>("Fundido");
        if (extra != null) extra(referencias);
    }

    static void Campo(object objeto, string nombre, object valor)
    {
        objeto.GetType().GetField(nombre, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(objeto, valor);
    }

    static GameObject Singleton()
    {
        GameObject s = new GameObject("SingletonEntreEscenas");
        s.AddComponent<SingletonEntreEscenas>();
        s.AddComponent<ManagerGamepadChecker>();
        s.AddComponent<LoadingManager>();
        return s;
    }

    [Fact]
    public void J25_Escenas()
    {
        ComprobarTutoTerminado tuto = null;
        BotonEscena aMision = null, aTutorial = null;
        BotonBuy comprar = null;
        LoadingInstrucciones instrucciones = null;
        GameObject segundoSingleton = null;
        Engine.RegisterScene("GamepadWarning", () => Escena());
        Engine.RegisterScene("Menu", () => Escena(r =>
        {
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
            Campo(cambia, "m_CameraFade", r._cameraFade);
        }));
        GameObject singleton = null;
        Engine.Build(() => singleton = Singleton());
        Engine.LoadSceneNow("GamepadWarning");

        // Con un gamepad, el aviso da paso al menu; el singleton sobrevive y el segundo se quita
        Engine.ConnectControllers(OVRInput.Controller.Gamepad);
        Engine.StepSeconds(9);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(singleton);
        Assert.Equal(singleton.GetComponent<SingletonEntreEscenas>(), SingletonEntreEscenas.Instance);
        Assert.False(segundoSingleton);
        Assert.True(tuto._botonTrainingDay.activeSelf && !tuto._botonFinalTest.activeSelf);
        Assert.True(comprar._playButton.activeSelf && !comprar.gameObject.activeSelf);

        // Un boton funde, pasa por la pantalla de carga y carga su escena
        aMision._interactiveItems.Click();
        Engine.StepSeconds(0.6f);
        Assert.Equal("LoadingScreen", SceneManager.GetActiveScene().name);
        Engine.StepSeconds(1.1f);
        Assert.Equal("Mision1", SceneManager.GetActiveScene().name);

        // Escape vuelve al menu
        PlayerPrefs.SetInt("TutoTerminado", 1);
        Engine.PressKey(KeyCode.Escape);
        Engine.StepSeconds(0.6f);
        Engine.ReleaseKey(KeyCode.Escape);
        Engine.Step();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(!tuto._botonTrainingDay.activeSelf && tuto._botonFinalTest.activeSelf);

        // Al tutorial, antes las instrucciones (las de gamepad)
        aTutorial._interactiveItems.Click();
        Engine.StepSeconds(1);
        Assert.True(instrucciones._instruccion_U_D.activeSelf);
        Engine.StepSeconds(21);
        Assert.True(instrucciones._instruccion_gamepad.activeSelf);
        Assert.False(instrucciones._touchpadShot.activeSelf);
        Engine.StepSeconds(8);
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);

        // CambiaEscena cambia con un boton
        Engine.PressButton("RightShoulder");
        Engine.StepSeconds(3.2f);
        Assert.Equal("Mision1", SceneManager.GetActiveScene().name);
    }
}
