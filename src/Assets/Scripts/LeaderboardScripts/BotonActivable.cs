/*
 * Abstract MonoBehaviour base for buttons whose subclasses define how they switch on and off.
 */
using UnityEngine;

public abstract class BotonActivable : MonoBehaviour
{
    public abstract void Activar();

    public abstract void Desactivar();
}
