using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base de las pruebas: cada una empieza con el motor limpio, PlayerPrefs vacio y su propia carpeta de datos.
public abstract class PruebaMotor : IDisposable
{
    /// <summary>
    /// A fresh folder per test under the temp path, so data saved by one test never reaches the
    /// next.
    /// </summary>
    readonly string _datos = Path.Combine(Path.GetTempPath(), "ComodinVR-tests", Guid.NewGuid().ToString());

    protected PruebaMotor()
    {
        // Set before Engine.Reset, so the engine starts with this test's folder already named.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _datos);
        Engine.Reset();
        Engine.ShowLog = false;
    }

    // Ningun script lanzo una excepcion durante la prueba.
    public void Dispose()
    {
        // The folder is deleted before the assertion, so it goes even when a script threw.
        if (Directory.Exists(_datos)) Directory.Delete(_datos, true);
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
        // Every GameObject already has a Transform, so Crear<Transform> must take the existing one
        // instead of adding another.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}
