// Stand-in for Unity's physics, plain: spheres and axis-aligned boxes, no forces. Ray hits, trigger and
// collision enter messages for pairs that start to overlap, and a CharacterController whose Move stops
// at solid colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        internal Vector3 CentroMundo { get { return transform.TransformPoint(center); } }
        // Sphere (radius) or box (half extents), in world units.
        internal abstract bool EsEsfera { get; }
        internal abstract Vector3 Extension { get; }

        internal bool Activo
        {
            get { return !_destruido && m_Enabled && !gameObject.EsPrefab && gameObject.activeInHierarchy; }
        }

        internal Vector3 PuntoMasCercano(Vector3 p)
        {
            Vector3 c = CentroMundo, e = Extension;
            if (EsEsfera)
            {
                Vector3 d = p - c;
                return d.magnitude <= e.x ? p : c + d.normalized * e.x;
            }
            return new Vector3(Mathf.Clamp(p.x, c.x - e.x, c.x + e.x), Mathf.Clamp(p.y, c.y - e.y, c.y + e.y), Mathf.Clamp(p.z, c.z - e.z, c.z + e.z));
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override bool EsEsfera { get { return true; } }
        internal override Vector3 Extension
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Vector3(r, r, r);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override bool EsEsfera { get { return false; } }
        internal override Vector3 Extension
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2; }
        }
    }

    // A capsule, taken as a sphere of its radius.
    public class CharacterController : SphereCollider
    {
        public float height = 2;
        public bool detectCollisions = true;
        public Vector3 velocity { get; private set; }

        public CharacterController() { radius = 0.5f; }

        /// <summary>
        /// Move returns nothing, and on any overlap with a solid collider it undoes the whole
        /// motion. Unity's CharacterController.Move returns CollisionFlags and slides along what it
        /// hits, keeping the part of the motion that fits.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 inicio = transform.position;
            transform.position = inicio + motion;
            Collider choque = Physics.Solapado(this, c => !c.isTrigger && !Physics.MismaJerarquia(this, c));
            if (choque != null)
            {
                transform.position = inicio;
                ControllerColliderHit hit = new ControllerColliderHit
                {
                    collider = choque,
                    controller = this,
                    point = choque.PuntoMasCercano(CentroMundo + motion)
                };
                gameObject.SendMensajeConArgumento("OnControllerColliderHit", hit);
            }
            velocity = (transform.position - inicio) / Time.deltaTime;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public CharacterController controller;
        public Vector3 point;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>
    /// Only the other collider is carried. Unity's Collision also gives contact points, relative
    /// velocity and impulse.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> _solapes = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<Collider, (Vector3, Vector3)> _ultimos = new Dictionary<Collider, (Vector3, Vector3)>();

        static Physics() { Engine.OnReset += () => { _solapes.Clear(); _ultimos.Clear(); }; }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        // The nearest enabled collider of an active object in the mask; none when the ray starts inside it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float mejor = float.PositiveInfinity;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = c.EsEsfera ? RayoEsfera(origin, d, c.CentroMundo, c.Extension.x) : RayoCaja(origin, d, c.CentroMundo, c.Extension);
                if (t < 0 || t > maxDistance || t >= mejor) continue;
                mejor = t;
                hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
            }
            return hitInfo.collider != null;
        }

        static float RayoEsfera(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d);
            float k = oc.sqrMagnitude - r * r;
            if (k <= 0) return -1;
            float disc = b * b - k;
            if (disc < 0) return -1;
            return -b - (float)Math.Sqrt(disc);
        }

        static float RayoCaja(Vector3 o, Vector3 d, Vector3 c, Vector3 e)
        {
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, mn = { c.x - e.x, c.y - e.y, c.z - e.z }, mx = { c.x + e.x, c.y + e.y, c.z + e.z };
            if (oo[0] > mn[0] && oo[0] < mx[0] && oo[1] > mn[1] && oo[1] < mx[1] && oo[2] > mn[2] && oo[2] < mx[2]) return -1;
            float tMin = 0, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f)
                {
                    if (oo[i] < mn[i] || oo[i] > mx[i]) return -1;
                    continue;
                }
                float t1 = (mn[i] - oo[i]) / dd[i], t2 = (mx[i] - oo[i]) / dd[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return -1;
            }
            return tMin;
        }

        static List<Collider> Colliders()
        {
            List<Collider> lista = new List<Collider>();
            foreach (GameObject go in Engine._objetos)
                foreach (Component c in go._componentes)
                    if (c is Collider && ((Collider)c).Activo) lista.Add((Collider)c);
            return lista;
        }

        internal static bool Solapan(Collider a, Collider b)
        {
            if (!a.EsEsfera && b.EsEsfera) return Solapan(b, a);
            Vector3 ca = a.CentroMundo, ea = a.Extension, cb = b.CentroMundo, eb = b.Extension;
            if (a.EsEsfera) return (b.PuntoMasCercano(ca) - ca).magnitude < ea.x;
            return Math.Abs(ca.x - cb.x) < ea.x + eb.x && Math.Abs(ca.y - cb.y) < ea.y + eb.y && Math.Abs(ca.z - cb.z) < ea.z + eb.z;
        }

        // Same object, or one inside the other's hierarchy.
        internal static bool MismaJerarquia(Collider a, Collider b)
        {
            return Ancestro(a.transform, b.transform) || Ancestro(b.transform, a.transform);
        }
        static bool Ancestro(Transform padre, Transform t)
        {
            for (; t != null; t = t.parent) if (t == padre) return true;
            return false;
        }

        internal static Collider Solapado(Collider propio, Func<Collider, bool> filtro)
        {
            foreach (Collider c in Colliders()) if (c != propio && filtro(c) && Solapan(propio, c)) return c;
            return null;
        }

        // Each frame: pairs that overlap now and did not at the last check, one of them having moved.
        internal static void Paso()
        {
            List<Collider> lista = Colliders();
            HashSet<Collider> movidos = new HashSet<Collider>();
            foreach (Collider viejo in new List<Collider>(_ultimos.Keys)) if (!lista.Contains(viejo)) _ultimos.Remove(viejo);
            foreach (Collider c in lista)
            {
                (Vector3, Vector3) ahora = (c.CentroMundo, c.Extension);
                (Vector3, Vector3) antes;
                if (!_ultimos.TryGetValue(c, out antes) || antes.Item1 != ahora.Item1 || antes.Item2 != ahora.Item2) movidos.Add(c);
                _ultimos[c] = ahora;
            }
            HashSet<(Collider, Collider)> nuevos = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entradas = new List<(Collider, Collider)>();
            for (int i = 0; i < lista.Count; i++)
            {
                for (int j = i + 1; j < lista.Count; j++)
                {
                    Collider a = lista[i], b = lista[j];
                    if (MismaJerarquia(a, b) || !Solapan(a, b)) continue;
                    nuevos.Add((a, b));
                    if (!_solapes.Contains((a, b)) && (movidos.Contains(a) || movidos.Contains(b))) entradas.Add((a, b));
                }
            }
            _solapes = nuevos;
            // Only Enter messages go out here, never Stay or Exit. Unity also sends OnTriggerStay,
            // OnTriggerExit, OnCollisionStay and OnCollisionExit while pairs keep touching and
            // when they part.
            foreach ((Collider a, Collider b) in entradas)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMensajeConArgumento("OnTriggerEnter", b);
                    b.gameObject.SendMensajeConArgumento("OnTriggerEnter", a);
                }
                else
                {
                    a.gameObject.SendMensajeConArgumento("OnCollisionEnter", new Collision { collider = b });
                    b.gameObject.SendMensajeConArgumento("OnCollisionEnter", new Collision { collider = a });
                }
            }
        }
    }
}
