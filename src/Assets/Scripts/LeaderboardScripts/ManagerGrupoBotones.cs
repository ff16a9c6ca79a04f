/*
 * Remembers one index into _botones: ActivarBoton stores the index and then activates that button,
 * and DesactivarBoton deactivates the button at the stored index.
 */
using UnityEngine;

public class ManagerGrupoBotones : MonoBehaviour
{
    public int _indiceBotonActivo;
    public BotonActivable[] _botones;

    public void DesactivarBoton()
    {
        _botones[_indiceBotonActivo].Desactivar();
    }

    public void ActivarBoton(int indice)
    {
        _indiceBotonActivo = indice;
        _botones[_indiceBotonActivo].Activar();
    }
}
