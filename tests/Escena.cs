using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base de las pruebas: cada una empieza con el motor limpio y PlayerPrefs vacio.
public abstract class PruebaMotor
{
    static PruebaMotor()
    {
        string ruta = Path.Combine(Path.GetTempPath(), "ComodinVR-tests-" + Environment.ProcessId);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", ruta);
    }

    protected PruebaMotor()
    {
        Engine.Reset();
        Engine.ShowLog = false;
    }

    protected static T Crear<T>(string nombre, Transform padre = null) where T : Component
    {
        GameObject go = new GameObject(nombre);
        if (padre != null) go.transform.parent = padre;
        return go.AddComponent<T>();
    }
}
