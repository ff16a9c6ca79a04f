/*
 * Tracks distance flown across runs as an armour upgrade goal, stored in PlayerPrefs under this
 * object's name; _mision 0 counts every mission.
 */
using UnityEngine;
using SmartLocalization;

public class MejoraArmaduraDistanciaTotal : IMejoraArmadura {
	
	public int _distanciaObjetivo;
	public int _mision = 1;

	public override bool ActualizarAvance (Armadura armadura, PlayerControl playerControl)
	{
		if (_mision != 0 && playerControl._misionNumber != _mision)
			return false;

		int distancia = GetDistanciaRecorridaPP ();
		// Each call adds the player's current z, truncated, to the stored total, so counting the
		// same run twice adds its distance twice.
		distancia += (int)playerControl.transform.position.z;
		
		PlayerPrefs.SetInt (this.gameObject.name, distancia);

		if (distancia >= _distanciaObjetivo)
			return true;

		return false;
	}

	int GetDistanciaRecorridaPP ()
	{
		if (PlayerPrefs.HasKey (this.gameObject.name)) {
			return PlayerPrefs.GetInt (this.gameObject.name);
		}
		return 0;
	}

	public override string GetInfo ()
	{
		// Unknown language codes fall back to English.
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
			// Shows the remaining distance: a goal of 5000 with 3200 stored gives 1800, and it
			// goes negative once the goal is passed.
			return "FLY\n" + (_distanciaObjetivo - GetDistanciaRecorridaPP ()) + "M\nMORE";
		} else {
			return "FLY\n" + (_distanciaObjetivo - GetDistanciaRecorridaPP ()) + "M\nMORE\nIN MISSION " + _mision;
		}
	}
	
	private string InfoFormatoEspañol()
	{
		if (_mision == 0) {
			return "RECORRE\n" + (_distanciaObjetivo - GetDistanciaRecorridaPP ()) + "M\nMÁS";
		} else {
			return "RECORRE\n" + (_distanciaObjetivo - GetDistanciaRecorridaPP ()) + "M\nMÁS\nEN MISIÓN " + _mision;
		}
	}
}
