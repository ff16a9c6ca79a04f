using UnityEngine;
using SmartLocalization;

/// <summary>
/// Accumulates collected capsules across runs in PlayerPrefs under this object's name and reports
/// the goal met once the total reaches _monedasObjetivo; _mision 0 accepts any mission.
/// </summary>
public class MejoraArmaduraMonedasTotal : IMejoraArmadura {
	
	public int _monedasObjetivo;
	public int _mision = 1;
	
	public override bool ActualizarAvance (Armadura armadura, PlayerControl playerControl)
	{
		// Runs in another mission neither count nor update the stored total.
		if (_mision != 0 && playerControl._misionNumber != _mision)
			return false;
		
		int monedas = GetMonedasRecogidasPP ();
		monedas += playerControl._cantidadMonedas;

		// Saved before the check, so the total keeps growing on each call even after the goal is
		// met.
		PlayerPrefs.SetInt (this.gameObject.name, monedas);

		if (monedas >= _monedasObjetivo)
			return true;
		
		return false;
	}
	
	int GetMonedasRecogidasPP ()
	{
		if (PlayerPrefs.HasKey (this.gameObject.name)) {
			return PlayerPrefs.GetInt (this.gameObject.name);
		}
		return 0;
	}
	
	public override string GetInfo ()
	{
		string language = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
		switch (language) {
		case "en":
			return InfoFormatoIngles();
		case "es":
			return InfoFormatoEspañol();
		default:
			return InfoFormatoIngles();
		}
	}
	
	private string InfoFormatoIngles()
	{
		if (_mision == 0) {
			// Remaining capsules: a goal of 300 with 120 stored shows 180.
			return "GET\n" + (_monedasObjetivo - GetMonedasRecogidasPP ()) + "\nCAPSULES\nMORE";
		} else {
			return "GET\n" + (_monedasObjetivo - GetMonedasRecogidasPP ()) + "\nCAPSULES\nMORE\nIN MISSION " + _mision;
		}
	}
	
	private string InfoFormatoEspañol()
	{
		if (_mision == 0) {
			return "OBTÉN\n" + (_monedasObjetivo - GetMonedasRecogidasPP ()) + "\nCÁPSULAS\nMÁS";
		} else {
			return "OBTÉN\n" + (_monedasObjetivo - GetMonedasRecogidasPP ()) + "\nCÁPSULAS\nMÁS\nEN MISIÓN " + _mision;
		}
	}
}
