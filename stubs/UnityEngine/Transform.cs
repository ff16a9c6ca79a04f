// Stand-in for Unity's Transform: a local pose under its parent; children follow their parent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 _posLocal = Vector3.zero;
        internal Quaternion _rotLocal = Quaternion.identity;
        internal Vector3 _escalaLocal = Vector3.one;
        internal Transform _padre;
        internal readonly List<Transform> _hijos = new List<Transform>();

        public Transform parent
        {
            get { return _padre; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 escala = lossyScale;
                if (_padre != null) _padre._hijos.Remove(this);
                _padre = value;
                if (value != null) value._hijos.Add(this);
                Vector3 escalaPadre = value != null ? value.lossyScale : Vector3.one;
                _escalaLocal = new Vector3(escala.x / escalaPadre.x, escala.y / escalaPadre.y, escala.z / escalaPadre.z);
                position = pos;
                rotation = rot;
            }
        }

        public Transform root { get { Transform t = this; while (t._padre != null) t = t._padre; return t; } }
        public int childCount { get { return _hijos.Count; } }
        public Transform GetChild(int index) { return _hijos[index]; }
        public IEnumerator GetEnumerator() { return _hijos.ToArray().GetEnumerator(); }

        public Transform Find(string n)
        {
            Transform actual = this;
            foreach (string parte in n.Split('/'))
            {
                Transform encontrado = null;
                foreach (Transform h in actual._hijos) if (h.name == parte) { encontrado = h; break; }
                if (encontrado == null) return null;
                actual = encontrado;
            }
            return actual;
        }
        public Transform FindChild(string n) { return Find(n); }

        public Vector3 localPosition { get { return _posLocal; } set { _posLocal = value; } }
        public Quaternion localRotation { get { return _rotLocal; } set { _rotLocal = value; } }
        public Vector3 localScale { get { return _escalaLocal; } set { _escalaLocal = value; } }
        public Vector3 lossyScale
        {
            get { return _padre == null ? _escalaLocal : Vector3.Scale(_padre.lossyScale, _escalaLocal); }
        }

        public Vector3 position
        {
            get { return _padre == null ? _posLocal : _padre.TransformPoint(_posLocal); }
            set { _posLocal = _padre == null ? value : _padre.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _padre == null ? _rotLocal : _padre.rotation * _rotLocal; }
            set { _rotLocal = _padre == null ? value : Quaternion.Inverse(_padre.rotation) * value; }
        }
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }
        public Vector3 localEulerAngles
        {
            get { return _rotLocal.eulerAngles; }
            set { _rotLocal = Quaternion.Euler(value); }
        }
        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        /// <summary>
        /// Scales by lossyScale along this transform's own rotated axes. Under a non-uniformly
        /// scaled parent with a rotated child, the result can differ from Unity, which multiplies
        /// the full parent and local matrices and so can skew.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
        }
        public void Rotate(Vector3 eulers) { _rotLocal = _rotLocal * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
    }
}
