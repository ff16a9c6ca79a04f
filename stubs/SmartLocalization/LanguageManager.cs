// Stand-in for SmartLocalization: loads the language's key/value file that ships with the main code
// (Language.<code>.txt, one KEY=value a line) and tells its listeners. English is loaded when nothing
// was chosen. GetAudioClip gives a blank clip named by the file's value.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;
        public SmartCultureInfo(string languageCode) { this.languageCode = languageCode; }
    }

    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager
    {
        static LanguageManager _instancia;
        static LanguageManager() { Engine.OnReset += () => _instancia = null; }

        readonly Dictionary<string, string> _textos = new Dictionary<string, string>();
        public event ChangeLanguageEventHandler OnChangeLanguage;
        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        public static bool HasInstance { get { return _instancia != null; } }
        public static LanguageManager Instance
        {
            get
            {
                if (_instancia == null)
                {
                    _instancia = new LanguageManager();
                    _instancia.Cargar("en");
                }
                return _instancia;
            }
        }

        // The stand-in lives outside the scenes, so it outlives every load already.
        public static void SetDontDestroyOnLoad() { }

        public void ChangeLanguage(string languageCode)
        {
            if (!Cargar(languageCode)) return;
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        bool Cargar(string codigo)
        {
            string fichero = Path.Combine(AppContext.BaseDirectory, "Language." + codigo + ".txt");
            if (!File.Exists(fichero))
            {
                Debug.LogError("SmartLocalization: no language file " + fichero);
                return false;
            }
            _textos.Clear();
            foreach (string linea in File.ReadAllLines(fichero))
            {
                int igual = linea.IndexOf('=');
                if (igual > 0) _textos[linea.Substring(0, igual)] = linea.Substring(igual + 1);
            }
            CurrentlyLoadedCulture = new SmartCultureInfo(codigo);
            return true;
        }

        public string GetTextValue(string key)
        {
            string valor;
            return _textos.TryGetValue(key, out valor) ? valor : null;
        }

        public AudioClip GetAudioClip(string key)
        {
            string valor = GetTextValue(key);
            return valor == null ? null : AudioClip.Create(valor, 44100 * 3, 1, 44100, false);
        }
    }
}
