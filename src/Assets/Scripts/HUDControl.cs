/*
 * Shows either the combat HUD or the flight HUD, never both at once.
 */
using UnityEngine;

public class HUDControl : MonoBehaviour {

	public GameObject _HUDVuelo;
	public GameObject _HUDCombate;

	public void ActualizarHUD(bool _combate)
	{

		_HUDCombate.SetActive(_combate);
		_HUDVuelo.SetActive(!_combate);

	}


}
