/*
 * Route waypoint linked to the next one; in edit mode and play its Start points its forward axis
 * at that waypoint.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RutaTarget : MonoBehaviour
{
    public RutaTarget _nextTarget;
    public TipoTarget _tipo;

    void Start()
    {
        if(_nextTarget != null)
        {
            transform.forward = _nextTarget.transform.position - transform.position;
        }
    }

    public enum TipoTarget { Ruta, Parada}

    void Update()
    {

    }
}
