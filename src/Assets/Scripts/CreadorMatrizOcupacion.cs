/*
 * Fills a box of grid points with occupancy spheres, one per integer coordinate. Each sphere
 * records its grid coordinate and is marked selected when the Obstaculo on this object contains
 * that coordinate.
 */
using UnityEngine;

public class CreadorMatrizOcupacion : MonoBehaviour
{

    public Vector3 _dimensionesMin;
    public Vector3 _dimensionesMax;
    public Vector3 _dimensionesEscala;
    public EsferaOcupacion _esferaOcupacion;

    // Use this for initialization
    void Start()
    {
        Obstaculo objeto = GetComponent<Obstaculo>();


        // The bounds are inclusive: min.x 0 and max.x 2 give x = 0, 1, 2.
        for (int x = (int)_dimensionesMin.x; x < _dimensionesMax.x + 1; x++)
        {
            for (int y = (int)_dimensionesMin.y; y < _dimensionesMax.y + 1; y++)
            {
                for (int z = (int)_dimensionesMin.z; z < _dimensionesMax.z + 1; z++)
                {
                    // Offsets use the world axes, scaled per axis. The object's rotation orients
                    // each sphere but does not turn the grid.
                    EsferaOcupacion esferaOcupacion = Instantiate(_esferaOcupacion, transform.position + Vector3.right * x * _dimensionesEscala.x + Vector3.up * y * _dimensionesEscala.y + Vector3.forward * z * _dimensionesEscala.z, transform.rotation);
                    esferaOcupacion._posicion = new Vector3(x, y, z);
                    esferaOcupacion.transform.parent = transform;
                    esferaOcupacion._seleccionada = objeto.Contiene(esferaOcupacion._posicion);
                }
            }
        }
    }
}
