/*
 * Holds the tutorial voiceover clips, reachable through the static instance set in Awake, and
 * reloads them from the localization manager whenever the language changes. Mision picks from
 * _locuciones by its _ordenLocucion and a random _fracasos clip on failure, and MisionUltima plays
 * _exitos[2] on success.
 */
using UnityEngine;
using SmartLocalization;

public class ListaLocuciones : MonoBehaviour {
    public static ListaLocuciones instance;
    public AudioClip[] _locuciones;
    public AudioClip[] _fracasos;
    public AudioClip[] _exitos;

    void Awake() {
        instance = this;
        LanguageManager languageManager = LanguageManager.Instance;
        languageManager.OnChangeLanguage += OnChangeLanguage;
        OnChangeLanguage(LanguageManager.Instance);
    }

    void Start() {
    }

    void OnDestroy() {
        if (LanguageManager.HasInstance) {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    void OnChangeLanguage(LanguageManager languageManager) {
        // Gamepad presence is read only when the clips load. It decides the control-specific clips
        // in slots 4 to 6 until the next language change.
        bool hayGamepad = SingletonEntreEscenas.Instance.GetComponent<ManagerGamepadChecker>()._hayGamepad;

        // Arrays are filled by fixed index, so their inspector sizes must be at least 10, 3 and 3;
        // a smaller array throws here.
        _locuciones[0] = languageManager.GetAudioClip("Locucion00_01");
        _locuciones[1] = languageManager.GetAudioClip("Locucion01");
        _locuciones[2] = languageManager.GetAudioClip("Locucion02");
        _locuciones[3] = languageManager.GetAudioClip("Locucion03");
        // Without a gamepad, slots 4 to 6 get the "Touchpad" variants of the same keys.
        if (hayGamepad) {
            _locuciones[4] = languageManager.GetAudioClip("Locucion04");
            _locuciones[5] = languageManager.GetAudioClip("Locucion05");
            _locuciones[6] = languageManager.GetAudioClip("Locucion06");
        } else {
            _locuciones[4] = languageManager.GetAudioClip("Locucion04 Touchpad");
            _locuciones[5] = languageManager.GetAudioClip("Locucion05 Touchpad");
            _locuciones[6] = languageManager.GetAudioClip("Locucion06 Touchpad");
        }
        _locuciones[7] = languageManager.GetAudioClip("Locucion07");
        _locuciones[8] = languageManager.GetAudioClip("Locucion08");
        _locuciones[9] = languageManager.GetAudioClip("Locucion09");

        _fracasos[0] = languageManager.GetAudioClip("Locucion13");
        _fracasos[1] = languageManager.GetAudioClip("Locucion14");
        _fracasos[2] = languageManager.GetAudioClip("Locucion15");

        _exitos[0] = languageManager.GetAudioClip("Locucion10");
        _exitos[1] = languageManager.GetAudioClip("Locucion11");
        _exitos[2] = languageManager.GetAudioClip("Locucion12");
    }
}
