/*
 * Drives the armour selection display: it starts on the equipped armour, steps through the
 * ManagerArmadura list with Siguiente and Anterior, and on each change plays a hide animation,
 * swaps the displayed model, refreshes name, description, stat bars, icons and upgrade texts,
 * passes the armour to the equip button and plays the show animation. The _escondiendo flag keeps
 * one swap running at a time; presses during a swap only move the index, and the swap uses
 * whatever index is current when it resumes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class SelectorArmaduras : MonoBehaviour {
	private Animator _anim;
	private ManagerArmadura _managerArmadura;

	public Transform _posicionArmadura;
	public LocalizedTextBeltarel _armaduraName;
	public LocalizedTextBeltarel _armaduraDescription;

	public TextMesh _shieldMission;
	public TextMesh _energyMission;
	public TextMesh _weaponMission;
	public TextMesh _shieldMissionComplete;
	public TextMesh _energyMissionComplete;
	public TextMesh _weaponMissionComplete;
	public BarraDeEstadisticas _barraShield;
	public BarraDeEstadisticas _barraEnergy;
	public BarraDeEstadisticas _barraWeapon;

	public IconosMejora _iconosStatsShield;
	public IconosMejora _iconosStatsEnergy;
	public IconosMejora _iconosStatsWeapon;
	public IconosMejora _iconosShield;
	public IconosMejora _iconosEnergy;
	public IconosMejora _iconosWeapon;
	public BotonEquipar _botonEquipar;
	public AudioSource _mecanismoArmadura;
	public int _indiceActual = 0;
	private int _indiceMax;
	/// <summary>
	/// True from the start of the hide animation until the wait for it finishes.
	/// </summary>
	private bool _escondiendo = false;

	IEnumerator Start ()
	{
		_anim = GetComponent<Animator> ();
		_managerArmadura = SingletonEntreEscenas.Instance.GetComponent<ManagerArmadura>();
		_indiceActual = _managerArmadura.GetIndiceEquipado();
		_indiceMax = _managerArmadura._armaduras.Length - 1;
		// The first armour appears only after five seconds.
		yield return new WaitForSeconds (5);
		StartCoroutine (ModificarArmadura ());
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void Siguiente ()
	{

		// The index stays within 0.._indiceMax; at either end the press is ignored and no sound
		// plays.
		if (_indiceActual < _indiceMax)
			_indiceActual++;
		else
			return;

		if (!_escondiendo)
			StartCoroutine (ModificarArmadura ());

	}

	public void Anterior ()
	{
		if (_indiceActual > 0)
			_indiceActual--;
		else
			return;

		if (!_escondiendo)
			StartCoroutine (ModificarArmadura ());

	}

	IEnumerator ModificarArmadura ()
	{
		if (!_escondiendo) {
			PlayAudio ();
			_escondiendo = true;
			_anim.SetTrigger ("Esconder");
			// Texts are cleared one second into the hide animation, then the loop waits frame by
			// frame until the animator's base layer is in neither the Esconder nor the Mostrar
			// state.
			yield return new WaitForSeconds (1.0f);
			_armaduraName._textMesh.text = string.Empty;
			_armaduraDescription._textMesh.text = string.Empty;
			while (_anim.GetCurrentAnimatorStateInfo (0).IsName ("Esconder") || _anim.GetCurrentAnimatorStateInfo (0).IsName ("Mostrar")) {
				yield return new WaitForEndOfFrame ();
			}
		}
		_escondiendo = false;
		
		// Destruye transform hijo si existe
		if (_posicionArmadura.childCount > 0) {
			// Only the first child is removed, and Destroy takes effect at the end of the frame.
			Destroy (_posicionArmadura.GetChild (0).gameObject);
		}
		// The prefab is placed at the anchor's pose and then parented, keeping that world pose.
		Armadura newArmadura = Instantiate (_managerArmadura._armaduras[_indiceActual], _posicionArmadura.position, _posicionArmadura.rotation);
		newArmadura.transform.parent = _posicionArmadura;
		
		_armaduraName.ActualizaTexto (newArmadura._nameID);
		_armaduraDescription.ActualizaTexto (newArmadura._descriptionID);


		RellenarEstadisticasArmadura (newArmadura);
		RellenarZonaMejorasArmadura (newArmadura);

		_botonEquipar.CambioDeArmadura (newArmadura);
			
		_anim.SetTrigger ("Mostrar");
	}
	
	void RellenarEstadisticasArmadura (Armadura nuevaArmadura)
	{
		// icono-mejora
		int shieldIconID = nuevaArmadura.GetShieldLvl();
		int energyIconID = nuevaArmadura.GetEnergyLvl();
		int weaponIconID = nuevaArmadura.GetWeaponLvl();

		_iconosStatsShield.ActualizaIconos (shieldIconID);
		_iconosStatsEnergy.ActualizaIconos (energyIconID);
		_iconosStatsWeapon.ActualizaIconos (weaponIconID);

		// Barras
		_barraShield.CambiarValorBarra (nuevaArmadura._armadura[shieldIconID]);
		_barraEnergy.CambiarValorBarra (nuevaArmadura._vidaMáxima[energyIconID]);
		_barraWeapon.CambiarValorBarra (nuevaArmadura._danioDeArma[weaponIconID]);
		
	}

	void RellenarZonaMejorasArmadura(Armadura nuevaArmadura)
	{
		// icono-mejora
		int shieldIconID = nuevaArmadura.GetShieldLvl();
		int energyIconID = nuevaArmadura.GetEnergyLvl();
		int weaponIconID = nuevaArmadura.GetWeaponLvl();

		_iconosShield.ActualizaIconos (shieldIconID);
		_iconosEnergy.ActualizaIconos (energyIconID);
		_iconosWeapon.ActualizaIconos (weaponIconID);
		
		// Texto
		if (shieldIconID < nuevaArmadura._mejorasShield.Length) {
			_shieldMission.text = nuevaArmadura._mejorasShield [shieldIconID].GetInfo ();
			_shieldMissionComplete.text = string.Empty;
		} else {
			_shieldMission.text = string.Empty;
			_shieldMissionComplete.text = LanguageManager.Instance.GetTextValue ("ACCOMPLISHED");
		}
		if (energyIconID < nuevaArmadura._mejorasEnergy.Length) {
			_energyMission.text = nuevaArmadura._mejorasEnergy [energyIconID].GetInfo ();
			_energyMissionComplete.text = string.Empty;
		} else {
			_energyMission.text = string.Empty;
			_energyMissionComplete.text = LanguageManager.Instance.GetTextValue ("ACCOMPLISHED");
		}
		if (weaponIconID < nuevaArmadura._mejorasWeapon.Length) {
			_weaponMission.text = nuevaArmadura._mejorasWeapon [weaponIconID].GetInfo ();
			_weaponMissionComplete.text = string.Empty;
		} else {
			_weaponMission.text = string.Empty;
			_weaponMissionComplete.text = LanguageManager.Instance.GetTextValue ("ACCOMPLISHED");
		}
	}


	public void PlayAudio ()
	{
		_mecanismoArmadura.Play ();
	}
}
