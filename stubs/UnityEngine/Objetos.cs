// Stand-in for Unity's object model (UnityEngine): Object with its "fake null", GameObject, Component,
// Transform, Behaviour, MonoBehaviour and the attributes the scripts use. It runs the scripts the way
// Unity would: messages, coroutines, Instantiate, Destroy. Engine.cs holds the host side.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public enum Space { World, Self }

    public class Object
    {
        [SerializeField] string m_Name = "";
        internal bool _destruido;

        public string name
        {
            get { Component c = this as Component; return c != null && !(c.gameObject is null) ? c.gameObject.name : m_Name; }
            set { Component c = this as Component; if (c != null && !(c.gameObject is null)) c.gameObject.name = value; else m_Name = value; }
        }

        // Unity's "fake null": a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNulo = a is null || a._destruido;
            bool bNulo = b is null || b._destruido;
            if (aNulo || bNulo) return aNulo && bNulo;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o._destruido; }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// This stub returns only the name, whereas Unity's Object.ToString adds the type in
        /// parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.ProgramarDestruccion(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject._noDestruirAlCargar = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Copiador.Instanciar(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Copiador.Instanciar(original, position, rotation);
        }
        public static Object Instantiate(Object original) { return Copiador.Instanciar(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Copiador.Instanciar(original, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _componentes = new List<Component>();
        internal bool _activo = true;
        internal bool _prefab;
        internal bool _noDestruirAlCargar;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            _componentes.Add(t);
            Engine.RegistrarObjeto(this);
        }

        public Transform transform { get { return (Transform)_componentes[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activo; } }
        public bool activeInHierarchy
        {
            get { Transform p = transform.parent; return _activo && (p == null || p.gameObject.activeInHierarchy); }
        }
        internal bool EsPrefab { get { return transform.root.gameObject._prefab; } }

        public void SetActive(bool value)
        {
            if (_activo == value) return;
            List<GameObject> antes = new List<GameObject>();
            RecogerJerarquia(antes);
            List<bool> estabanActivos = antes.ConvertAll(g => g.activeInHierarchy);
            _activo = value;
            for (int i = 0; i < antes.Count; i++)
            {
                if (antes[i].activeInHierarchy != estabanActivos[i]) antes[i].CambioDeActividad(!estabanActivos[i]);
            }
        }

        internal void RecogerJerarquia(List<GameObject> lista)
        {
            lista.Add(this);
            foreach (Transform hijo in transform._hijos.ToArray()) hijo.gameObject.RecogerJerarquia(lista);
        }

        internal void CambioDeActividad(bool activo)
        {
            // While Engine.Construyendo is set, activity changes send no messages here. Unity
            // sends OnEnable and OnDisable at once when an object's activity changes.
            if (EsPrefab || Engine.Construyendo) return;
            foreach (Component c in _componentes.ToArray())
            {
                if (activo) c.AlActivarse();
                else c.AlDesactivarse();
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type tipo)
        {
            foreach (RequireComponent r in tipo.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(tipo, true);
            c.gameObject = this;
            _componentes.Add(c);
            Engine.RegistrarComponente(c);
            // Unity sends Awake and OnEnable as soon as a component is added to an active object.
            // This stub holds them back while Engine.Construyendo is set.
            if (!EsPrefab && !Engine.Construyendo && activeInHierarchy) c.AlActivarse();
            return c;
        }

        public Component GetComponent(Type tipo)
        {
            foreach (Component c in _componentes) if (!c._destruido && tipo.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { foreach (Component c in _componentes) if (!c._destruido && c is T) return (T)(object)c; return default(T); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public T GetComponentInChildren<T>()
        {
            T[] todos = GetComponentsInChildren<T>(false);
            return todos.Length > 0 ? todos[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> lista = new List<T>();
            Recoger(lista, includeInactive);
            return lista.ToArray();
        }
        void Recoger<T>(List<T> lista, bool inactivos)
        {
            if (!inactivos && !activeInHierarchy) return;
            foreach (Component c in _componentes) if (!c._destruido && c is T) lista.Add((T)(object)c);
            foreach (Transform hijo in transform._hijos) hijo.gameObject.Recoger(lista, inactivos);
        }

        public void SendMessage(string methodName) { SendMensajeConArgumento(methodName, null); }
        internal void SendMensajeConArgumento(string methodName, object argumento)
        {
            foreach (Component c in _componentes.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb._destruido && mb._despierto) Mensajes.Enviar(c, methodName, argumento);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type tipo) { return gameObject.GetComponent(tipo); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

        // The object became active in the hierarchy (or the component was added to an active one).
        internal virtual void AlActivarse() { }
        internal virtual void AlDesactivarse() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!_destruido && gameObject.activeInHierarchy && !gameObject.EsPrefab && !Engine.Construyendo) AlCambiarEnabled(value);
            }
        }
        internal virtual void AlCambiarEnabled(bool valor) { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _despierto;
        internal bool _iniciado;
        internal bool _habilitadoNotificado;

        internal override void AlActivarse()
        {
            if (!_despierto)
            {
                _despierto = true;
                Mensajes.Enviar(this, "Awake");
                if (_destruido || !gameObject.activeInHierarchy) return;
            }
            if (enabled && !_habilitadoNotificado)
            {
                _habilitadoNotificado = true;
                Mensajes.Enviar(this, "OnEnable");
            }
        }

        internal override void AlDesactivarse()
        {
            if (_habilitadoNotificado)
            {
                _habilitadoNotificado = false;
                Mensajes.Enviar(this, "OnDisable");
            }
            Engine.DetenerCorrutinas(this);
        }

        internal override void AlCambiarEnabled(bool valor)
        {
            if (valor) AlActivarse();
            else if (_habilitadoNotificado)
            {
                _habilitadoNotificado = false;
                Mensajes.Enviar(this, "OnDisable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.IniciarCorrutina(this, routine); }
        public void StopAllCoroutines() { Engine.DetenerCorrutinas(this); }
        public void StopCoroutine(Coroutine routine) { routine._terminada = true; }
    }
}
