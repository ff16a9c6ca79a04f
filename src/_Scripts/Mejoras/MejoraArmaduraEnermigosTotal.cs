using UnityEngine;
using SmartLocalization;

/// <summary>
/// Accumulates destroyed enemies across runs in PlayerPrefs, keyed by this object's name, as an
/// armour upgrade goal; _mision 0 accepts any mission.
/// </summary>
public class MejoraArmaduraEnermigosTotal : IMejoraArmadura {
	
	public int _enemigosObjetivo;
	public int _mision = 1;
	
	public override bool ActualizarAvance (Armadura armadura, PlayerControl playerControl)
	{
		if (_mision != 0 && playerControl._misionNumber != _mision)
			return false;
		
		int enemigos = GetEnemigosDestruidosPP ();
		// Adds this run's count to the stored total and writes it back at once, so each call
		// counts the run again.
		enemigos += playerControl._enemigosDestruidos;
		
		PlayerPrefs.SetInt (this.gameObject.name, enemigos);
		
		if (enemigos >= _enemigosObjetivo)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// A missing key counts as zero; upgrades sharing an object name share one counter.
	/// </summary>
	int GetEnemigosDestruidosPP ()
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
			// Shows enemies still needed: a goal of 100 with 60 stored shows 40.
			return "DESTROY\n" + (_enemigosObjetivo - GetEnemigosDestruidosPP ()) + "\nENEMIES\nMORE";
		} else {
			return "DESTROY\n" + (_enemigosObjetivo - GetEnemigosDestruidosPP ()) + "\nENEMIES\nMORE\nIN MISSION " + _mision;
		}
	}
	
	private string InfoFormatoEspañol()
	{
		if (_mision == 0) {
			return "DESTRUYE\n" + (_enemigosObjetivo - GetEnemigosDestruidosPP ()) + "\nENEMIGOS\nMÁS";
		} else {
			return "DESTRUYE\n" + (_enemigosObjetivo - GetEnemigosDestruidosPP ()) + "\nENEMIGOS\nMÁS\nEN MISIÓN " + _mision;
		}
	}
}
