/*
 * Swaps an object's mesh by how far ahead of the player it is along z. Update picks the first
 * entry of _distancias greater than that distance, or the last entry if none is, and assigns the
 * mesh at the same index of _mallas, so both arrays must line up. Start leaves the component
 * disabled. SetEnabled turns it on, and it turns itself off again once the nearest level is
 * reached.
 */
using UnityEngine;

public class LOD : MonoBehaviour, IActivable
{
    public Mesh[] _mallas;
    public float[] _distancias;
    private PlayerControl _player;
    private MeshFilter _meshFilter;
    private float distanciaActual;
    private int indiceLOD;

	// Use this for initialization
	void Start ()
    {
        _player = ManagerReferencias.instance._playerControl;
        _meshFilter = GetComponent<MeshFilter>();
        if (transform.position.z - _player.transform.position.z < _distancias[0])
        {
            enabled = false;
        }
        enabled = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        distanciaActual = transform.position.z - _player.transform.position.z;
        int indiceAnterior = indiceLOD;
        // With thresholds 20, 50 and 100, a distance of 60 gives index 2, and so does 150.
        indiceLOD = _distancias.Length - 1;
        for (int i = 0; i < _distancias.Length; i++)
        {
            if (distanciaActual < _distancias[i])
            {
                indiceLOD = i;
                break;
            }
        }

        if (indiceAnterior != indiceLOD)
        {
            // The mesh changes only when the level changes; indiceLOD starts at 0, so a first
            // result of 0 leaves the mesh set in the scene.
            _meshFilter.sharedMesh = _mallas[indiceLOD];
            if (indiceLOD == 0)
            {
                enabled = false;
            }
        }
    }

    public void SetEnabled(bool newEnabled)
    {
        enabled = newEnabled;
    }
}
