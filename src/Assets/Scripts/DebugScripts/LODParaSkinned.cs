/*
 * Picks a skinned mesh level by the straight-line distance to the player. It chooses the first
 * entry of _distancias that exceeds that distance, or the last one otherwise, and swaps the
 * renderer's shared mesh. Start sets level 0 and disables the component. SetEnabled switches it
 * back on, and returning to level 0 disables it again.
 */
using UnityEngine;
using System.Collections;

public class LODParaSkinned : MonoBehaviour, IActivable
{
    public Mesh[] _mallas;
    public float[] _distancias;
    private PlayerControl _player;
    private SkinnedMeshRenderer _skinnedMeshRenderer;
    private float distanciaActual;
    private int indiceLOD;

    // Use this for initialization
    void Start()
    {
        _player = ManagerReferencias.instance._playerControl;
        _skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
        _skinnedMeshRenderer.sharedMesh = _mallas[0];
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        distanciaActual = Vector3.Distance(_player.transform.position, transform.position);
        int indiceAnterior = indiceLOD;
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
            // Only the shared mesh is swapped; the renderer's current bone list is kept.
            _skinnedMeshRenderer.sharedMesh = _mallas[indiceLOD];
            if (indiceLOD == 0)
            {
                enabled = false;
            }
        }
    }

    /// <summary>
    /// Logs the current level and distance every half second for as long as the component stays
    /// enabled.
    /// </summary>
    IEnumerator DebugLod()
    {
        while (enabled)
        {
            Debug.Log("Aqui " + indiceLOD + " " + distanciaActual);
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void SetEnabled(bool newEnabled)
    {
        enabled = newEnabled;
    }
}
