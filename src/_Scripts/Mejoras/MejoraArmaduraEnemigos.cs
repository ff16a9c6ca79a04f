/*
 * Armour upgrade goal met when enough enemies are destroyed within a single run, in the given
 * mission or in any mission when _mision is 0; nothing is stored between runs.
 */
using UnityEngine;
using SmartLocalization;

public class MejoraArmaduraEnemigos : IMejoraArmadura {

	public int _enemigosObjetivo;
	public int _mision = 1;

	public override bool ActualizarAvance (Armadura armadura, PlayerControl playerControl)
	{
		if (_mision == 0 || playerControl._misionNumber == _mision) {

			// Reads only this run's count, e.g. a goal of 20 fails with 19 even if earlier runs
			// destroyed more.
			if (playerControl._enemigosDestruidos >= _enemigosObjetivo) {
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
			// The text shows the full goal, not what remains.
			return "DESTROY\n" + _enemigosObjetivo + "\nENEMIES";
		} else {
			return "DESTROY\n" + _enemigosObjetivo + "\nENEMIES\nIN MISSION " + _mision;
		}
	}
	
	private string InfoFormatoEspañol()
	{
		if (_mision == 0) {
			return "DESTRUYE\n" + _enemigosObjetivo + "\nENEMIGOS";
		} else {
			return "DESTRUYE\n" + _enemigosObjetivo + "\nENEMIGOS\nEN MISIÓN " + _mision;
		}
	}
}
