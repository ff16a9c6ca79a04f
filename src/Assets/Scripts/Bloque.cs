/*
 * Picks the next track block by weighted chance and links route targets across blocks. Awake turns
 * _probabilidades into running totals, and getBloqueSiguiente compares a random draw against them.
 * GetPrimeroRuta and SetNextRuta work on the first and last children of the RutaCompi child.
 */
using UnityEngine;

public class Bloque : MonoBehaviour {

    public Transform _nextPoint;
    public Bloque[] _posiblesBloques;
    public float[] _probabilidades;
    private Transform _rutaCompi;
    private float[] _rangosProbabilidades;
    private float _probabilidadMax;

    void Awake()
    {
        _rutaCompi = transform.FindChild("RutaCompi");
        _nextPoint = transform.FindChild("Next");

        // Running totals: weights {1, 3} give ranges {1, 4} and a _probabilidadMax of 4.
        // _probabilidades and _posiblesBloques are matched by index.
        _rangosProbabilidades = new float[_probabilidades.Length];

        for (int i = 0; i < _probabilidades.Length; i++)
        {
            if (i == 0)
            {
                _rangosProbabilidades[i] = _probabilidades[i];
            }
            else
            {
                _rangosProbabilidades[i] = _probabilidades[i] + _rangosProbabilidades[i - 1];
            }
            _probabilidadMax += _probabilidades[i];
        }
    }

    // Use this for initialization
    void Start () {
	
	}


    public RutaTarget GetPrimeroRuta()
    {
        return _rutaCompi.GetChild(0).GetComponent<RutaTarget>();
    }
    public void SetNextRuta(RutaTarget nextTarget)
    {
        _rutaCompi.GetChild(_rutaCompi.childCount-1).GetComponent<RutaTarget>()._nextTarget = nextTarget;
    }
    public Bloque getBloqueSiguiente()
    {

        // With totals {1, 4}, a draw of 2.5 fails 2.5 < 1, passes 2.5 < 4, and returns index 1.
        float rng = Random.Range(0, _probabilidadMax);
        // The default is the last block because the float Random.Range can return the maximum
        // itself, which no strict comparison catches.
        int indexRuta = _rangosProbabilidades.Length - 1;
        int i;
        for (i = 0; i < _rangosProbabilidades.Length; i++)
        {
            if (rng < _rangosProbabilidades[i])
            {
                indexRuta = i;
                break;
            }
        }

        return _posiblesBloques[indexRuta];
    }

}
