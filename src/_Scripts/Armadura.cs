using UnityEngine;

public class Armadura : MonoBehaviour {

	public string _nameID;
	public string _descriptionID;
	public GameObject _brazos;
	public Bala _bala;

	// Valores de cada nivel
	public float[] _armadura;
	public float[] _vidaMáxima;
	public float[] _danioDeArma;

	// Mision de mejora de cada nivel
	public IMejoraArmadura[] _mejorasShield;
	public IMejoraArmadura[] _mejorasEnergy;
	public IMejoraArmadura[] _mejorasWeapon;

	public int GetShieldLvl ()
	{
		return GetNivel ("ShieldLvl");
	}

	public int GetEnergyLvl ()
	{
		return GetNivel ("EnergyLvl");
	}

	public int GetWeaponLvl ()
	{
		return GetNivel ("WeaponLvl");
	}

	// El nivel de cada estadistica se guarda por armadura, 0 si no hay ninguno
	int GetNivel (string estadistica)
	{
		return PlayerPrefs.GetInt (_nameID + estadistica, 0);
	}

	// Devuelve que mejoras se han conseguido: [0] shield, [1] energy, [2] weapon
	public bool[] ActualizaMejoras (PlayerControl player)
	{
		bool[] mejorasConseguidas = new bool[3];
		mejorasConseguidas[0] = ActualizaMejora (_mejorasShield, "ShieldLvl", player);
		mejorasConseguidas[1] = ActualizaMejora (_mejorasEnergy, "EnergyLvl", player);
		mejorasConseguidas[2] = ActualizaMejora (_mejorasWeapon, "WeaponLvl", player);
		return mejorasConseguidas;
	}

	bool ActualizaMejora (IMejoraArmadura[] mejoras, string estadistica, PlayerControl player)
	{
		int nivel = GetNivel (estadistica);
		if (nivel < mejoras.Length && mejoras[nivel].ActualizarAvance (this, player)) {
			PlayerPrefs.SetInt (_nameID + estadistica, nivel + 1);
			PlayerPrefs.Save ();
			return true;
		}
		return false;
	}
}
