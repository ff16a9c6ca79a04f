using UnityEngine;
using SmartLocalization;

/// <summary>
/// Armour upgrade goal met when a single run collects at least _monedasObjetivo capsules, in
/// mission _mision or in any mission when it is 0; progress is not stored.
/// </summary>
public class MejoraArmaduraMonedas : IMejoraArmadura {

	public int _monedasObjetivo;
	public int _mision = 1;

	public override bool ActualizarAvance (Armadura armadura, PlayerControl playerControl)
	{
		if (_mision == 0 || playerControl._misionNumber == _mision) {
			
			// Only the current run counts: 49 capsules now fails a goal of 50 regardless of
			// earlier runs.
			if (playerControl._cantidadMonedas >= _monedasObjetivo) {
				return true;
			}
		}
		return false;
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
			return "GET\n" + _monedasObjetivo + "\nCAPSULES";
		} else {
			return "GET\n" + _monedasObjetivo + "\nCAPSULES\nIN MISSION " + _mision;
		}
	}
	
	private string InfoFormatoEspañol()
	{
		if (_mision == 0) {
			return "OBTÉN\n" + _monedasObjetivo + "\nCÁPSULAS";
		} else {
			return "OBTÉN\n" + _monedasObjetivo + "\nCÁPSULAS\nEN MISIÓN " + _mision;
		}
	}
}
