// The host side of the engine stand-in: what Unity's editor and player do around the scripts. Only the
// example and the tests call it: build a scene, register scene builders, layers and prefabs, press keys,
// step frames. One frame, in Unity's order: Start for the new ones; physics; Update; the outside services'
// answers asked on an earlier frame, in the order asked; coroutines waiting
// on null, seconds, another coroutine or an AsyncOperation; LateUpdate; coroutines waiting on
// WaitForEndOfFrame; destroys and scene loads due; then time advances.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> _objetos = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _comportamientos = new List<MonoBehaviour>();
        static readonly List<Coroutine> _corrutinas = new List<Coroutine>();
        static readonly List<(Object, double)> _destrucciones = new List<(Object, double)>();
        static readonly Dictionary<string, Action> _escenas = new Dictionary<string, Action>();
        static readonly Dictionary<int, string> _capas = new Dictionary<int, string>();
        static readonly List<(Action, int)> _respuestas = new List<(Action, int)>();
        static string _escenaPendiente;
        static AsyncOperation _operacionPendiente;
        internal static string _escenaActiva = "";
        internal static double _tiempo;
        internal static int _frame;
        static int _fase;
        internal static bool Construyendo;

        public static float DeltaTime = 1f / 60f;
        // The console shows Debug.Log lines unless the host turns them off.
        public static bool ShowLog = true;
        // Exceptions thrown by scripts: logged and the frame goes on, as in Unity.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // The Analytics events sent, name and values.
        public static readonly List<(string, Dictionary<string, object>)> AnalyticsEvents = new List<(string, Dictionary<string, object>)>();

        public static event Action OnReset;

        public static void Reset()
        {
            foreach (GameObject go in _objetos) { go._destruido = true; foreach (Component c in go._componentes) c._destruido = true; }
            _objetos.Clear();
            _comportamientos.Clear();
            _corrutinas.Clear();
            _destrucciones.Clear();
            _escenas.Clear();
            _capas.Clear();
            _respuestas.Clear();
            _escenaPendiente = null;
            _operacionPendiente = null;
            _escenaActiva = "";
            _tiempo = 0;
            _frame = 0;
            Construyendo = false;
            DeltaTime = 1f / 60f;
            Exceptions.Clear();
            AnalyticsEvents.Clear();
            Input.Limpiar();
            GvrController._conectado = false;
            GvrController._orientacion = Quaternion.identity;
            OVRInput._conectados = OVRInput.Controller.None;
            PlayerPrefs.DeleteAll();
            SceneManager.LimpiarEventos();
            OnReset?.Invoke();
        }

        // Scenes, prefabs, layers.
        public static void RegisterScene(string name, Action builder) { _escenas[name] = builder; }
        public static void LoadSceneNow(string name) { CargarEscena(name); }
        public static void SetLayerName(int layer, string name) { _capas[layer] = name; }

        // Builds objects as a scene load does: every field is set before Awake and OnEnable run.
        public static void Build(Action builder)
        {
            int desde = _objetos.Count;
            bool antes = Construyendo;
            Construyendo = true;
            try { builder(); }
            finally { Construyendo = antes; }
            if (antes) return;
            foreach (GameObject go in _objetos.GetRange(desde, _objetos.Count - desde).ToArray())
            {
                if (go._destruido || go.EsPrefab || !go.activeInHierarchy) continue;
                foreach (Component c in go._componentes.ToArray()) c.AlActivarse();
            }
        }

        // A prefab: a host-made object kept out of the scene (no messages, not unloaded).
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go._prefab = true;
            return go;
        }

        // The live scene objects of that name.
        public static IEnumerable<GameObject> Objects(string name)
        {
            return _objetos.FindAll(go => !go._destruido && !go.EsPrefab && go.name == name);
        }

        // Input, pressed and released by the host; Down/Up last for the next frame only.
        public static void PressKey(KeyCode key) { Input.Pulsar("key:" + key); }
        public static void ReleaseKey(KeyCode key) { Input.Soltar("key:" + key); }
        public static void PressButton(string button) { Input.Pulsar("button:" + button); }
        public static void ReleaseButton(string button) { Input.Soltar("button:" + button); }
        public static void PressMouse(int button) { Input.Pulsar("mouse:" + button); }
        public static void ReleaseMouse(int button) { Input.Soltar("mouse:" + button); }
        public static void SetAxis(string axis, float value) { Input._ejes[axis] = value; }
        public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

        // The devices and services: Daydream controller, Oculus controllers, the signed-in Play Games user.
        public static void SetDaydream(bool connected, Quaternion orientation)
        {
            GvrController._conectado = connected;
            GvrController._orientacion = orientation;
        }
        public static void PressDaydreamClick() { Input.Pulsar("button:gvr:click"); }
        public static void ReleaseDaydreamClick() { Input.Soltar("button:gvr:click"); }
        public static void TouchDaydream(Vector2 position)
        {
            GvrController._posicionToque = position;
            Input.Pulsar("button:gvr:touch");
        }
        public static void ReleaseDaydreamTouch() { Input.Soltar("button:gvr:touch"); }
        public static void ConnectControllers(OVRInput.Controller controllers) { OVRInput._conectados = controllers; }
        public static void SetPlayGamesUser(string userName) { GooglePlayGames.PlayGamesPlatform._usuarioDelHost = userName; }

        // Frames.
        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
        public static void StepSeconds(float seconds)
        {
            double fin = _tiempo + seconds - DeltaTime / 2;
            while (_tiempo < fin) Frame();
        }

        static void Frame()
        {
            _frame++;
            foreach (MonoBehaviour mb in _comportamientos.ToArray())
            {
                if (mb._iniciado || !mb._despierto || !Vivo(mb)) continue;
                mb._iniciado = true;
                Mensajes.Enviar(mb, "Start");
            }
            // Physics takes one step per frame, whatever DeltaTime is, and no FixedUpdate message
            // is ever sent. Unity instead runs zero or more fixed steps a frame at fixedDeltaTime
            // and calls FixedUpdate before each one.
            Physics.Paso();
            Llamar("Update");
            List<(Action, int)> respuestas = _respuestas.FindAll(r => r.Item2 < _frame);
            _respuestas.RemoveAll(r => r.Item2 < _frame);
            foreach ((Action, int) r in respuestas)
            {
                try { r.Item1(); }
                catch (Exception e) { RegistrarExcepcion(e); }
            }
            ProcesarCorrutinas(false);
            Animator.ActualizarTodos();
            Llamar("LateUpdate");
            ProcesarCorrutinas(true);
            ProcesarDestrucciones();
            if (_escenaPendiente != null)
            {
                string escena = _escenaPendiente;
                AsyncOperation op = _operacionPendiente;
                _escenaPendiente = null;
                _operacionPendiente = null;
                CargarEscena(escena);
                if (op != null) op.isDone = true;
            }
            _tiempo += DeltaTime;
            Input.FinDeFrame();
        }

        static bool Vivo(MonoBehaviour mb)
        {
            return !mb._destruido && mb.enabled && !mb.gameObject.EsPrefab && mb.gameObject.activeInHierarchy;
        }

        static void Llamar(string mensaje)
        {
            foreach (MonoBehaviour mb in _comportamientos.ToArray())
            {
                if (mb._iniciado && Vivo(mb)) Mensajes.Enviar(mb, mensaje);
            }
        }

        // An outside service's answer: it comes on a later frame than the call, as over the network.
        internal static void Responder(Action respuesta) { _respuestas.Add((respuesta, _frame)); }

        internal static void RegistrarObjeto(GameObject go) { _objetos.Add(go); }
        internal static void RegistrarComponente(Component c)
        {
            if (c is MonoBehaviour) _comportamientos.Add((MonoBehaviour)c);
        }
        internal static void RegistrarExcepcion(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }
        internal static int NameToLayer(string nombre)
        {
            switch (nombre)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
            }
            foreach (KeyValuePair<int, string> capa in _capas) if (capa.Value == nombre) return capa.Key;
            return -1;
        }

        // Coroutines.
        internal static Coroutine IniciarCorrutina(MonoBehaviour dueno, IEnumerator rutina)
        {
            Coroutine c = new Coroutine { _dueno = dueno, _rutina = rutina };
            _corrutinas.Add(c);
            Avanzar(c);
            return c;
        }

        internal static void DetenerCorrutinas(MonoBehaviour dueno)
        {
            foreach (Coroutine c in _corrutinas) if (c._dueno == (object)dueno) c._terminada = true;
        }

        static void Avanzar(Coroutine c)
        {
            bool sigue;
            try { sigue = c._rutina.MoveNext(); }
            catch (Exception e) { RegistrarExcepcion(e); sigue = false; }
            if (!sigue) { c._terminada = true; return; }
            c._espera = c._rutina.Current;
            c._frameEspera = _frame;
            c._faseEspera = _fase;
            WaitForSeconds w = c._espera as WaitForSeconds;
            if (w != null) c._hasta = _tiempo + w._segundos;
        }

        static bool Lista(Coroutine c, bool finDeFrame)
        {
            object e = c._espera;
            if (e is WaitForEndOfFrame) return finDeFrame && c._faseEspera < _fase;
            if (finDeFrame) return e is Coroutine && ((Coroutine)e)._terminada && c._faseEspera < _fase;
            if (e == null) return c._frameEspera < _frame;
            if (e is WaitForSeconds) return _tiempo + 1e-6 >= c._hasta && c._frameEspera < _frame;
            if (e is Coroutine) return ((Coroutine)e)._terminada;
            if (e is AsyncOperation) return ((AsyncOperation)e).isDone;
            return c._frameEspera < _frame;
        }

        static void ProcesarCorrutinas(bool finDeFrame)
        {
            _fase++;
            bool avance = true;
            while (avance)
            {
                avance = false;
                foreach (Coroutine c in _corrutinas.ToArray())
                {
                    if (c._terminada || c._faseEspera == _fase) continue;
                    if (c._dueno._destruido || !c._dueno.gameObject.activeInHierarchy) { c._terminada = true; continue; }
                    if (!Lista(c, finDeFrame)) continue;
                    Avanzar(c);
                    avance = true;
                }
            }
            _corrutinas.RemoveAll(c => c._terminada);
        }

        // Destroy and scenes.
        internal static void ProgramarDestruccion(Object obj, float segundos)
        {
            _destrucciones.Add((obj, _tiempo + segundos));
        }

        static void ProcesarDestrucciones()
        {
            foreach ((Object obj, double cuando) in _destrucciones.ToArray())
            {
                if (cuando > _tiempo + 1e-6) continue;
                _destrucciones.Remove((obj, cuando));
                Destruir(obj);
            }
        }

        static void Destruir(Object obj)
        {
            if (obj._destruido) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> jerarquia = new List<GameObject>();
                go.RecogerJerarquia(jerarquia);
                bool activo = go.activeInHierarchy && !go.EsPrefab;
                foreach (GameObject g in jerarquia)
                    foreach (Component c in g._componentes.ToArray()) if (activo && g.activeInHierarchy) c.AlDesactivarse();
                foreach (GameObject g in jerarquia)
                {
                    foreach (Component c in g._componentes.ToArray()) DestruirComponente(c);
                    g._destruido = true;
                    _objetos.Remove(g);
                }
                if (go.transform._padre != null) go.transform._padre._hijos.Remove(go.transform);
            }
            else if (comp != null)
            {
                if (comp.gameObject.activeInHierarchy) comp.AlDesactivarse();
                DestruirComponente(comp);
                comp.gameObject._componentes.Remove(comp);
            }
            else obj._destruido = true;
        }

        static void DestruirComponente(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb._despierto) Mensajes.Enviar(mb, "OnDestroy");
                DetenerCorrutinas(mb);
                _comportamientos.Remove(mb);
            }
            c._destruido = true;
        }

        internal static AsyncOperation ProgramarEscena(string nombre)
        {
            _escenaPendiente = nombre;
            _operacionPendiente = new AsyncOperation();
            return _operacionPendiente;
        }

        static void CargarEscena(string nombre)
        {
            Action constructor;
            if (!_escenas.TryGetValue(nombre, out constructor))
            {
                Debug.LogError("Scene '" + nombre + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in _objetos.ToArray())
            {
                if (!go._destruido && go.transform._padre == null && !go._prefab && !go._noDestruirAlCargar) Destruir(go);
            }
            _escenaActiva = nombre;
            Build(constructor);
            ProcesarDestrucciones();
            SceneManager.AvisarCarga(nombre);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _segundos;
        public WaitForSeconds(float seconds) { _segundos = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _dueno;
        internal IEnumerator _rutina;
        internal object _espera;
        internal int _frameEspera;
        internal int _faseEspera;
        internal double _hasta;
        internal bool _terminada;
    }
    /// <summary>
    /// Only isDone is kept here. Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>
    /// There is no timeScale here. deltaTime is the host's DeltaTime and time is the running sum of
    /// it. In Unity, Time.timeScale scales both of these and the wait of WaitForSeconds.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get { return Engine.DeltaTime; } }
        /// <summary>
        /// This is a fixed 0.02 with no setter, while Unity's Time.fixedDeltaTime starts at 0.02
        /// and can be set by scripts.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)Engine._tiempo; } }
    }
}
