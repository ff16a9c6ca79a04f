using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base de las pruebas: cada una empieza con el motor limpio y PlayerPrefs vacio.
public abstract class PruebaMotor : IDisposable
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

    // Ningun script lanzo una excepcion durante la prueba.
    public void Dispose()
    {
        Assert.True(Engine.Exceptions.Count == 0, Engine.Exceptions.Count > 0 ? Engine.Exceptions[0].ToString() : "");
    }

    protected static T Crear<T>(string nombre, Transform padre = null) where T : Component
    {
        GameObject go = new GameObject(nombre);
        if (padre != null)
        {
            go.transform.parent = padre;
            go.transform.localPosition = Vector3.zero;
        }
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}
