/*
 * Shows the first nivel icons and hides the rest, so 2 shows indices 0 and 1.
 */
using UnityEngine;

public class IconosMejora : MonoBehaviour {

	public GameObject[] _iconos;

	public void ActualizaIconos (int nivel)
	{
		for (int i = 0; i < _iconos.Length; i++) {
			_iconos[i].SetActive (i < nivel);
		}
	}
}
