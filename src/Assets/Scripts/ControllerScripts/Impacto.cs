/*
 * Hides all child renderers on Awake, and on each Mostrar call shows them for _tiempoMostrado
 * seconds through a coroutine before hiding them again.
 */
using System.Collections;
using UnityEngine;

public class Impacto : MonoBehaviour
{
    public float _tiempoMostrado = 0.5f;
    Renderer[] _renderers;

    void Awake()
    {
        // Passing true also collects renderers under inactive children, so they are toggled too.
        _renderers = GetComponentsInChildren<Renderer>(true);
        CambiarVisible(false);
    }

    public void Mostrar()
    {
        // Stopping the running timer first makes a repeat call restart the full display time
        // instead of being cut short by the older one.
        StopAllCoroutines();
        StartCoroutine(MostrarTemporal());
    }

    IEnumerator MostrarTemporal()
    {
        CambiarVisible(true);
        yield return new WaitForSeconds(_tiempoMostrado);
        CambiarVisible(false);
    }

    void CambiarVisible(bool visible)
    {
        foreach (var item in _renderers)
        {
            item.enabled = visible;
        }
    }
}
