/*
 * Singleton that maps the player's z position to a difficulty level: the index of the first
 * threshold in _distanciasDificultad that z is below, or the array length when z is past them all.
 */
using UnityEngine;

public class ManagerDificultad : MonoBehaviour {

    public static ManagerDificultad instance;

    private PlayerControl _player;

    public float[] _distanciasDificultad;

	// Use this for initialization
	void Awake () {
        instance = this;
	}
	void Start () {
        _player = ManagerReferencias.instance._playerControl;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public int GetDificultad()
    {
        if(instance == null       )
        {
            instance = this;
        }
        // The player is fetched here if still missing, because callers such as BloqueSimple.Awake
        // can run before this Start.
        if (_player == null)
        {
            _player = ManagerReferencias.instance._playerControl;
        }

        // With thresholds 100 and 300, z 50 gives 0, z 150 gives 1 and z 400 gives 2; the
        // thresholds are expected in ascending order.
        float distancia = _player.transform.position.z;
        for (int i = 0; i < _distanciasDificultad.Length; i++)
        {
            if (distancia < _distanciasDificultad[i])
            {
                return i;
            }
        }
        return _distanciasDificultad.Length;

    }
}
