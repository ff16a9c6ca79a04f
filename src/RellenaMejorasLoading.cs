/*
 * Shows the upgrade progress of the currently equipped armour. Start looks the armour up through
 * the ManagerArmadura on the cross-scene singleton, then the level of each of the three stats
 * drives both the icons and the text: while a next upgrade exists its GetInfo text is shown,
 * otherwise a localized ACCOMPLISHED label.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class RellenaMejorasLoading : MonoBehaviour {

	public TextMesh _shieldMission;
	public TextMesh _energyMission;
	public TextMesh _weaponMission;
	public TextMesh _shieldMissionComplete;
	public TextMesh _energyMissionComplete;
	public TextMesh _weaponMissionComplete;
	public IconosMejora _iconosShield;
	public IconosMejora _iconosEnergy;
	public IconosMejora _iconosWeapon;

	// Use this for initialization
	void Start ()
	{
		ManagerArmadura managerArmadura = SingletonEntreEscenas.Instance.GetComponent<ManagerArmadura>();
		Armadura armaduraEquipada = managerArmadura._armaduras[managerArmadura.GetIndiceEquipado()];
		RellenarZonaMejorasArmadura(armaduraEquipada);

	}

	void RellenarZonaMejorasArmadura(Armadura nuevaArmadura)
	{
		// icono-mejora
		int shieldIconID = nuevaArmadura.GetShieldLvl();
		int energyIconID = nuevaArmadura.GetEnergyLvl();
		int weaponIconID = nuevaArmadura.GetWeaponLvl();
		
		_iconosShield.ActualizaIconos(shieldIconID);
		_iconosEnergy.ActualizaIconos(energyIconID);
		_iconosWeapon.ActualizaIconos(weaponIconID);
		
		// Texto
		if(shieldIconID < nuevaArmadura._mejorasShield.Length)
		{
			_shieldMission.text = nuevaArmadura._mejorasShield[shieldIconID].GetInfo();
			_shieldMissionComplete.text = string.Empty;
		}else{
			// Each pair of TextMeshes always gets one side cleared, so only one message shows per
			// stat.
			_shieldMission.text = string.Empty;
			_shieldMissionComplete.text = LanguageManager.Instance.GetTextValue("ACCOMPLISHED");
		}
		if(energyIconID < nuevaArmadura._mejorasEnergy.Length)
		{
			_energyMission.text = nuevaArmadura._mejorasEnergy[energyIconID].GetInfo();
			_energyMissionComplete.text = string.Empty;
		}else{
			_energyMission.text = string.Empty;
			_energyMissionComplete.text = LanguageManager.Instance.GetTextValue("ACCOMPLISHED");
		}
		if(weaponIconID < nuevaArmadura._mejorasWeapon.Length)
		{
			_weaponMission.text = nuevaArmadura._mejorasWeapon[weaponIconID].GetInfo();
			_weaponMissionComplete.text = string.Empty;
		}else{
			_weaponMission.text = string.Empty;
			_weaponMissionComplete.text = LanguageManager.Instance.GetTextValue("ACCOMPLISHED");
		}
	}
}
