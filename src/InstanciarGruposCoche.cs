/*
 * Spawns one copy of the group prefab at each direct child's position and rotation, parented to
 * that child.
 */
using UnityEngine;

public class InstanciarGruposCoche : MonoBehaviour {

	public GameObject _grupoDeCoches;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform posGrupo = transform.GetChild(i);
			GameObject cocheInstanciado = Instantiate(_grupoDeCoches, posGrupo.position, posGrupo.rotation);
			cocheInstanciado.transform.parent = posGrupo;
		}
	}
}
