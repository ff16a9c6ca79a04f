/*
 * Stays enabled and picks a level each frame by straight-line distance to the player, using the
 * same threshold search as LOD. Each level is a separate SkinnedMeshRenderer whose mesh is copied
 * onto the renderer found in this object's children. UpdateMeshRenderer also rebuilds the bone
 * array by looking up each source bone by name among this object's own descendants, so the copied
 * mesh is driven by the local skeleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LODParaSkinned2 : MonoBehaviour
{
    public SkinnedMeshRenderer[] _mallas;
    public float[] _distancias;
    private PlayerControl _player;
    private SkinnedMeshRenderer _skinnedMeshRenderer;
    private float distanciaActual;
    private int indiceLOD;

    // Use this for initialization
    void Start()
    {
        _player = ManagerReferencias.instance._playerControl;
        _skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        StartCoroutine(DebugLod());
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
            UpdateMeshRenderer(_mallas[indiceLOD]);
        }
    }

    /// <summary>
    /// Waits in half-second steps while enabled and does nothing else.
    /// </summary>
    IEnumerator DebugLod()
    {
        while (enabled)
        {
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void UpdateMeshRenderer(SkinnedMeshRenderer newMeshRenderer)
    {
        _skinnedMeshRenderer.sharedMesh = newMeshRenderer.sharedMesh;
        // Includes inactive transforms and this object itself; a bone name with no match leaves
        // null in that slot, and duplicate names resolve to the first one found.
        Transform[] bonesCombinados = transform.GetComponentsInChildren<Transform>(true);
        Transform[] bones = new Transform[newMeshRenderer.bones.Length];
        for(int boneOrder = 0; boneOrder < newMeshRenderer.bones.Length; ++boneOrder)
        {
            bones[boneOrder] = System.Array.Find(bonesCombinados, t => t.name == newMeshRenderer.bones[boneOrder].name);
        }
        _skinnedMeshRenderer.bones = bones;
    }
}
