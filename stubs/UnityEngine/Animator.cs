// Stand-in for Unity's Animator. The controller is a scene asset, so the host gives it as plain data:
// states (name, tag, length, the state that follows or a loop, animation events) and transitions on a
// trigger, a bool or an int. Without a controller the animator only stores its parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal class Estado
        {
            public string nombre, tag, siguiente;
            public float duracion;
            public Vector3 movimiento;
            public List<(float, string)> eventos = new List<(float, string)>();
        }
        internal class Transicion
        {
            public string desde, hacia, parametro;
            public object valor; // null: a trigger
        }
        internal readonly List<Estado> _estados = new List<Estado>();
        internal readonly List<Transicion> _transiciones = new List<Transicion>();

        // The first state added is the entry state. next: the state that follows when it ends; null loops.
        // rootMotion: the animation's root motion, in metres a second in the object's own axes.
        public RuntimeAnimatorController State(string name, float length = 1, string next = null, string tag = "", Vector3 rootMotion = default(Vector3))
        {
            _estados.Add(new Estado { nombre = name, duracion = length, siguiente = next, tag = tag, movimiento = rootMotion });
            return this;
        }
        // An animation event: the method is sent with SendMessage when the state reaches that normalized time.
        public RuntimeAnimatorController Event(string state, float normalizedTime, string method)
        {
            _estados.Find(e => e.nombre == state).eventos.Add((normalizedTime, method));
            return this;
        }
        // from null: from any state.
        public RuntimeAnimatorController OnTrigger(string trigger, string to, string from = null)
        {
            _transiciones.Add(new Transicion { desde = from, hacia = to, parametro = trigger });
            return this;
        }
        public RuntimeAnimatorController OnBool(string parameter, bool value, string to, string from = null)
        {
            _transiciones.Add(new Transicion { desde = from, hacia = to, parametro = parameter, valor = value });
            return this;
        }
        public RuntimeAnimatorController OnInt(string parameter, int value, string to, string from = null)
        {
            _transiciones.Add(new Transicion { desde = from, hacia = to, parametro = parameter, valor = value });
            return this;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string _nombre, _tag;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) { return _nombre != null && _nombre == name; }
        public bool IsTag(string tag) { return _tag != null && _tag == tag; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, object> _parametros = new Dictionary<string, object>();
        readonly HashSet<string> _triggers = new HashSet<string>();
        RuntimeAnimatorController.Estado _estado;
        float _tiempoNormalizado;

        public void SetTrigger(string name) { _triggers.Add(name); }
        public void SetBool(string name, bool value) { _parametros[name] = value; }
        public void SetFloat(string name, float value) { _parametros[name] = value; }
        public void SetInteger(string name, int value) { _parametros[name] = value; }
        public bool GetBool(string name) { object v; return _parametros.TryGetValue(name, out v) && (bool)v; }
        public float GetFloat(string name) { object v; return _parametros.TryGetValue(name, out v) ? (float)v : 0; }
        public int GetInteger(string name) { object v; return _parametros.TryGetValue(name, out v) ? (int)v : 0; }
        public bool GetTrigger(string name) { return _triggers.Contains(name); }

        /// <summary>
        /// layerIndex is ignored because this stub has a single state machine, while Unity answers
        /// for the layer that is asked.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (_estado == null) return new AnimatorStateInfo();
            return new AnimatorStateInfo { _nombre = _estado.nombre, _tag = _estado.tag, normalizedTime = System.Math.Max(0, _tiempoNormalizado), length = _estado.duracion };
        }

        // Run by the engine each frame, after Update.
        internal static void ActualizarTodos()
        {
            List<Animator> lista = new List<Animator>();
            foreach (GameObject go in Engine._objetos)
                foreach (Component c in go._componentes) if (c is Animator) lista.Add((Animator)c);
            foreach (Animator a in lista)
            {
                if (!a._destruido && a.enabled && a.runtimeAnimatorController != null && !a.gameObject.EsPrefab && a.gameObject.activeInHierarchy) a.Avanzar();
            }
        }

        void Avanzar()
        {
            RuntimeAnimatorController c = runtimeAnimatorController;
            if (_estado == null) Entrar(c._estados[0].nombre);
            foreach (RuntimeAnimatorController.Transicion t in c._transiciones)
            {
                if (t.desde != null && t.desde != _estado.nombre) continue;
                if (t.valor == null)
                {
                    if (!_triggers.Remove(t.parametro)) continue;
                }
                else
                {
                    object v;
                    if (t.hacia == _estado.nombre || !_parametros.TryGetValue(t.parametro, out v) || !v.Equals(t.valor)) continue;
                }
                // Switches state at once with no blending, whereas Unity transitions can blend
                // over a duration.
                Entrar(t.hacia);
                break;
            }
            // Root motion here is a fixed velocity per state and is always applied; Unity takes it
            // from the clip and applies it only when applyRootMotion is set.
            if (_estado.movimiento != Vector3.zero) transform.position += transform.rotation * _estado.movimiento * Time.deltaTime;
            float antes = _tiempoNormalizado;
            _tiempoNormalizado += Time.deltaTime / _estado.duracion;
            RuntimeAnimatorController.Estado actual = _estado;
            foreach ((float momento, string metodo) in actual.eventos)
            {
                float vueltaAntes = antes - (float)System.Math.Floor(antes), recorrido = _tiempoNormalizado - antes;
                float inicio = antes < 0 ? -1 : vueltaAntes;
                if ((momento > inicio && momento <= inicio + recorrido) || (momento + 1 > inicio && momento + 1 <= inicio + recorrido))
                    gameObject.SendMessage(metodo);
            }
            if (_estado == actual && _tiempoNormalizado >= 1 && _estado.siguiente != null) Entrar(_estado.siguiente);
        }

        void Entrar(string nombre)
        {
            _estado = runtimeAnimatorController._estados.Find(e => e.nombre == nombre);
            _tiempoNormalizado = -1e-6f;
        }
    }
}
