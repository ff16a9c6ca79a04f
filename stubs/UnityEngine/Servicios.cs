// Stand-in for Unity's Input, Debug, Gizmos, PlayerPrefs, Application and SceneManagement.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Only these keys exist, numbered from zero in this order, so their integer values differ from
    /// Unity's KeyCode, where Space is 32.
    /// </summary>
    public enum KeyCode { None, Space, Escape, W, A, S, D, Q, E, Z, UpArrow, DownArrow, LeftArrow, RightArrow, LeftAlt }

    public static class Input
    {
        static readonly HashSet<string> _pulsados = new HashSet<string>();
        static readonly HashSet<string> _bajados = new HashSet<string>();
        static readonly HashSet<string> _subidos = new HashSet<string>();
        internal static readonly Dictionary<string, float> _ejes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }

        internal static void Pulsar(string control) { if (_pulsados.Add(control)) _bajados.Add(control); }
        internal static void Soltar(string control) { if (_pulsados.Remove(control)) _subidos.Add(control); }
        internal static void FinDeFrame() { _bajados.Clear(); _subidos.Clear(); }
        internal static void Limpiar() { _pulsados.Clear(); FinDeFrame(); _ejes.Clear(); mousePosition = Vector3.zero; }

        public static bool GetKey(KeyCode key) { return _pulsados.Contains("key:" + key); }
        public static bool GetKeyDown(KeyCode key) { return _bajados.Contains("key:" + key); }
        public static bool GetKeyUp(KeyCode key) { return _subidos.Contains("key:" + key); }
        /// <summary>
        /// A button name that was never pressed gives false here, whereas Unity throws for a button
        /// that is not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) { return _pulsados.Contains("button:" + name); }
        public static bool GetButtonDown(string name) { return _bajados.Contains("button:" + name); }
        public static bool GetButtonUp(string name) { return _subidos.Contains("button:" + name); }
        public static bool GetMouseButton(int button) { return _pulsados.Contains("mouse:" + button); }
        public static bool GetMouseButtonDown(int button) { return _bajados.Contains("mouse:" + button); }
        public static bool GetMouseButtonUp(int button) { return _subidos.Contains("mouse:" + button); }
        /// <summary>
        /// An axis that was never set reads 0 here; Unity throws for an axis that is not set up in
        /// its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return _ejes.TryGetValue(axisName, out v) ? v : 0; }
    }

    public static class Debug
    {
        /// <summary>
        /// Prints only while Engine.ShowLog is set, unlike Unity, which always logs.
        /// </summary>
        public static void Log(object message) { if (Engine.ShowLog) Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        /// <summary>
        /// This and DrawRay draw nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    // Kept in memory and saved as a file under Application.persistentDataPath, read back at start.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _valores;

        static string Fichero { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Valores
        {
            get
            {
                if (_valores == null)
                {
                    _valores = new Dictionary<string, object>();
                    if (File.Exists(Fichero))
                    {
                        foreach (string linea in File.ReadAllLines(Fichero))
                        {
                            string[] partes = linea.Split('\t');
                            if (partes.Length != 3) continue;
                            string valor = Uri.UnescapeDataString(partes[2]);
                            if (partes[1] == "i") _valores[partes[0]] = int.Parse(valor, CultureInfo.InvariantCulture);
                            else if (partes[1] == "f") _valores[partes[0]] = float.Parse(valor, CultureInfo.InvariantCulture);
                            else _valores[partes[0]] = valor;
                        }
                    }
                }
                return _valores;
            }
        }

        public static bool HasKey(string key) { return Valores.ContainsKey(key); }
        public static void DeleteAll() { _valores = new Dictionary<string, object>(); }
        public static void SetInt(string key, int value) { Valores[key] = value; }
        public static void SetFloat(string key, float value) { Valores[key] = value; }
        public static void SetString(string key, string value) { Valores[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return Valores.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { object v; return Valores.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return Valores.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lineas = new List<string>();
            foreach (KeyValuePair<string, object> par in Valores)
            {
                string tipo = par.Value is int ? "i" : par.Value is float ? "f" : "s";
                string valor = Convert.ToString(par.Value, CultureInfo.InvariantCulture);
                lineas.Add(par.Key + "\t" + tipo + "\t" + Uri.EscapeDataString(valor));
            }
            File.WriteAllLines(Fichero, lineas);
        }
    }

    /// <summary>
    /// Only six languages plus Unknown, so the numbers differ from Unity's SystemLanguage, which
    /// starts at Afrikaans.
    /// </summary>
    public enum SystemLanguage { English, Spanish, French, German, Italian, Portuguese, Unknown }

    public static class Application
    {
        // The folder comes from UNITY_PERSISTENT_DATA_PATH, else a folder in the temp folder.
        public static string persistentDataPath
        {
            get
            {
                string ruta = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(ruta) ? Path.Combine(Path.GetTempPath(), "ComodinVR") : ruta;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "es": return SystemLanguage.Spanish;
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "pt": return SystemLanguage.Portuguese;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = Engine._escenaActiva }; }
        // The scene loads at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.ProgramarEscena(sceneName); }
        /// <summary>
        /// The mode is ignored, so an additive load replaces the scene here as a single load does
        /// in Unity.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.ProgramarEscena(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.ProgramarEscena(sceneName); }

        internal static void AvisarCarga(string nombre)
        {
            if (sceneLoaded == null) return;
            foreach (Action<Scene, LoadSceneMode> manejador in sceneLoaded.GetInvocationList())
            {
                // Listeners always get Single here, even after a LoadScene call that passed
                // Additive.
                try { manejador(new Scene { name = nombre }, LoadSceneMode.Single); }
                catch (Exception e) { Engine.RegistrarExcepcion(e); }
            }
        }
        internal static void LimpiarEventos() { sceneLoaded = null; }
    }
}
