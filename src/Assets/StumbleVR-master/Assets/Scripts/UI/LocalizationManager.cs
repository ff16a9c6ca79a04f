/*
 * Picks the interface language in Awake. A code saved under "languageCode" takes priority;
 * otherwise a Spanish system language gives "es" and any other gives "en". OnChangeLanguage writes
 * each newly loaded language code back to PlayerPrefs.
 */
using UnityEngine;
using SmartLocalization;

public class LocalizationManager : MonoBehaviour {

	// Use this for initialization
	void Awake()
    {
        LanguageManager languageManager = LanguageManager.Instance;
        languageManager.OnChangeLanguage += OnChangeLanguage;

        if (PlayerPrefs.HasKey("languageCode"))
        {
            languageManager.ChangeLanguage(PlayerPrefs.GetString("languageCode"));
        }
        else
        {
            SystemLanguage localLanguage = Application.systemLanguage;
            if (localLanguage == SystemLanguage.Spanish)
            {
                languageManager.ChangeLanguage("es");
            }
            else
            {
                languageManager.ChangeLanguage("en");
            }
        }
    }

    /// <summary>
    /// Reads Instance only when HasInstance reports a LanguageManager, then removes the handler
    /// added in Awake.
    /// </summary>
    void OnDestroy()
    {
        // Si no existe LanguageManager seguramente es porque se ha cerrado la aplicación
        if(LanguageManager.HasInstance) LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
    }

    void OnChangeLanguage(LanguageManager languageManager)
    {
        PlayerPrefs.SetString("languageCode",
            languageManager.CurrentlyLoadedCulture.languageCode);
    }
}
