/*
 * Shows either the equip button or the equipped label for the armour last passed to
 * CambioDeArmadura. It decides by comparing that armour's _nameID with the armour ManagerArmadura
 * reports as equipped on the SingletonEntreEscenas object. A click on the VR item equips the
 * armour and refreshes the display.
 */
using UnityEngine;
using VRStandardAssets.Utils;

public class BotonEquipar : MonoBehaviour {

	public VRInteractiveItem _interactiveItems;
	public GameObject _botonEquipar;
	public GameObject _textoEquipada;
	private Armadura _armadura;

	private void OnEnable ()
	{
		if (_interactiveItems) {
			_interactiveItems.OnClick += HandleClick;
		}
	}

	void OnDisable ()
	{
		if (_interactiveItems) {
			_interactiveItems.OnClick -= HandleClick;
		}
	}

	public void CambioDeArmadura (Armadura armadura)
	{
		_armadura = armadura;
		ActualizarBoton ();
	}

	private void HandleClick ()
	{
		// A click that arrives before any armour has been assigned is ignored.
		if (_armadura == null)
			return;
		SingletonEntreEscenas.Instance.GetComponent<ManagerArmadura> ().Equipar (_armadura);
		ActualizarBoton ();
	}

	void ActualizarBoton ()
	{
		ManagerArmadura managerArmadura = SingletonEntreEscenas.Instance.GetComponent<ManagerArmadura> ();
		bool equipada = managerArmadura._armaduras[managerArmadura.GetIndiceEquipado ()]._nameID == _armadura._nameID;
		_botonEquipar.SetActive (!equipada);
		_textoEquipada.SetActive (equipada);
	}
}
