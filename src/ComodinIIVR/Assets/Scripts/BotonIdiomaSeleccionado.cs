/*
 * Highlights this language button at start when its _languageCode exactly equals the code of the
 * loaded culture, for example "en".
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class BotonIdiomaSeleccionado : MonoBehaviour
{

    public string _languageCode = "en";

    // Use this for initialization
    void Start()
    {
        if(LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == _languageCode)
        {
            Button button = GetComponent<Button>();
            button.Select();
        }


    }
}
