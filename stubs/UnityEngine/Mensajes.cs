// Stand-in for Unity's script messaging and prefab copying: messages found by name on the runtime type
// (most derived first, private or public), and Instantiate's copy of serialized fields with the
// references into the copied hierarchy pointing at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Mensajes
    {
        static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Buscar(Type tipo, string nombre)
        {
            MethodInfo m;
            if (_cache.TryGetValue((tipo, nombre), out m)) return m;
            for (Type t = tipo; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo candidato in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidato.Name == nombre && candidato.GetParameters().Length <= 1) { m = candidato; break; }
                }
                if (m != null) break;
            }
            _cache[(tipo, nombre)] = m;
            return m;
        }

        // Sends the message; an IEnumerator result runs as a coroutine. Exceptions are logged, as Unity does.
        internal static void Enviar(Component c, string nombre, object argumento = null)
        {
            MethodInfo m = Buscar(c.GetType(), nombre);
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { argumento } : null);
                IEnumerator rutina = r as IEnumerator;
                if (rutina != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(rutina);
            }
            catch (TargetInvocationException e)
            {
                Engine.RegistrarExcepcion(e.InnerException);
            }
        }
    }

    static class Copiador
    {
        static readonly object NoSerializable = new object();

        internal static Object Instanciar(Object original, Vector3? posicion, Quaternion? rotacion)
        {
            GameObject raiz = original as GameObject ?? ((Component)original).gameObject;
            List<GameObject> originales = new List<GameObject>();
            raiz.RecogerJerarquia(originales);
            Dictionary<object, object> mapa = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> copias = new List<GameObject>();
            List<(Component, Component)> pares = new List<(Component, Component)>();

            foreach (GameObject go in originales)
            {
                GameObject copia = new GameObject(go.name);
                copia._activo = go._activo;
                copia.layer = go.layer;
                copia.tag = go.tag;
                mapa[go] = copia;
                mapa[go.transform] = copia.transform;
                copias.Add(copia);
                Transform t = copia.transform;
                t._posLocal = go.transform._posLocal;
                t._rotLocal = go.transform._rotLocal;
                t._escalaLocal = go.transform._escalaLocal;
                if (go != raiz)
                {
                    t._padre = (Transform)mapa[go.transform._padre];
                    t._padre._hijos.Add(t);
                }
                foreach (Component c in go._componentes)
                {
                    if (c is Transform || c._destruido) continue;
                    Component nuevo = (Component)Activator.CreateInstance(c.GetType(), true);
                    nuevo.gameObject = copia;
                    copia._componentes.Add(nuevo);
                    Engine.RegistrarComponente(nuevo);
                    mapa[c] = nuevo;
                    pares.Add((c, nuevo));
                }
            }
            foreach ((Component origen, Component destino) in pares) CopiarCampos(origen, destino, mapa);

            GameObject raizCopia = (GameObject)mapa[raiz];
            raizCopia.name = raiz.name + "(Clone)";
            raizCopia.transform._posLocal = posicion ?? raiz.transform.position;
            raizCopia.transform._rotLocal = rotacion ?? raiz.transform.rotation;
            raizCopia.transform._escalaLocal = raiz.transform._escalaLocal;

            if (!Engine.Construyendo)
            {
                foreach (GameObject copia in copias)
                {
                    if (copia._destruido || !copia.activeInHierarchy) continue;
                    foreach (Component c in copia._componentes.ToArray()) c.AlActivarse();
                }
            }
            return (Object)mapa[original];
        }

        static void CopiarCampos(object origen, object destino, Dictionary<object, object> mapa)
        {
            for (Type t = origen.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serializado = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
                    if (!serializado || f.IsInitOnly) continue;
                    object valor = Copiar(f.GetValue(origen), f.FieldType, mapa);
                    if (valor != NoSerializable) f.SetValue(destino, valor);
                }
            }
        }

        static object Copiar(object valor, Type tipo, Dictionary<object, object> mapa)
        {
            // A null stays null here, while Unity's serializer fills a null field of a plain
            // serializable class, list or array with a new empty one.
            if (valor == null) return null;
            Object obj = valor as Object;
            if (!(obj is null))
            {
                object copia;
                return mapa.TryGetValue(obj, out copia) ? copia : obj;
            }
            Type real = valor.GetType();
            // Any struct is returned unchanged, so an Object reference held inside a struct keeps
            // pointing at the original, whereas Unity remaps references inside a serialized struct
            // to the copies.
            if (real.IsPrimitive || real.IsEnum || real == typeof(string) || real.IsValueType) return valor;
            if (real.IsArray)
            {
                if (real.GetArrayRank() != 1) return NoSerializable;
                Array a = (Array)valor;
                Array nuevo = Array.CreateInstance(real.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) nuevo.SetValue(Copiar(a.GetValue(i), real.GetElementType(), mapa), i);
                return nuevo;
            }
            if (real.IsGenericType && real.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList lista = (IList)Activator.CreateInstance(real);
                Type elemento = real.GetGenericArguments()[0];
                foreach (object e in (IList)valor) lista.Add(Copiar(e, elemento, mapa));
                return lista;
            }
            if (real.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(real))
            {
                object nuevo = RuntimeHelpers.GetUninitializedObject(real);
                CopiarCampos(valor, nuevo, mapa);
                return nuevo;
            }
            return NoSerializable;
        }
    }
}
