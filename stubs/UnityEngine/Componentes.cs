// Stand-in for Unity's rendering, text, camera and audio components and assets. Nothing is drawn or
// heard: they keep the state that the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored here, while Unity creates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Mesh : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> _propiedades = new Dictionary<string, object>();
        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material(string name) { this.name = name; }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
            foreach (KeyValuePair<string, object> p in source._propiedades) _propiedades[p.Key] = p.Value;
        }
        public void SetColor(string propertyName, Color value) { _propiedades[propertyName] = value; }
        public void SetFloat(string propertyName, float value) { _propiedades[propertyName] = value; }
        public void SetTexture(string propertyName, Texture value) { _propiedades[propertyName] = value; }
        public Color GetColor(string propertyName) { object v; return _propiedades.TryGetValue(propertyName, out v) ? (Color)v : default(Color); }
        public float GetFloat(string propertyName) { object v; return _propiedades.TryGetValue(propertyName, out v) ? (float)v : 0; }
        public Texture GetTexture(string propertyName) { object v; return _propiedades.TryGetValue(propertyName, out v) ? (Texture)v : null; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        Material _instancia;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material sharedMaterial
        {
            get { return _instancia ?? m_Material; }
            set { m_Material = value; _instancia = null; }
        }
        // The renderer's own copy of its shared material, made on first use.
        public Material material
        {
            get
            {
                if (_instancia == null)
                {
                    Material origen = m_Material ?? new Material("Default-Material");
                    _instancia = new Material(origen) { name = origen.name + " (Instance)" };
                }
                return _instancia;
            }
            set { m_Material = value; _instancia = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Camera : Behaviour { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Keeps only the name and a length of samples / frequency (132300 / 44100 = 3 s),
            // ignoring channels and stream, which Unity's clip stores.
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Plays nothing: isPlaying is true from Play until the clip's length has passed, unless looping.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float panStereo;
        bool _sonando;
        double _fin;

        public bool isPlaying { get { return _sonando && (loop || Engine._tiempo < _fin); } }
        public void Play()
        {
            if (clip == null || !enabled) return;
            _sonando = true;
            _fin = Engine._tiempo + clip.length;
        }
        public void Stop() { _sonando = false; }
        public void PlayOneShot(AudioClip clipUnaVez)
        {
            if (clipUnaVez == null || !enabled) return;
            _sonando = true;
            if (Engine._tiempo + clipUnaVez.length > _fin) _fin = Engine._tiempo + clipUnaVez.length;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> _valores = new Dictionary<string, float>();
        /// <summary>
        /// Always returns true here, whereas Unity returns false for a parameter the mixer does not
        /// expose.
        /// </summary>
        public bool SetFloat(string name, float value) { _valores[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return _valores.TryGetValue(name, out value); }
    }

    // A stored set of the mixer's parameter values, applied on transition.
    public class AudioMixerSnapshot : Object
    {
        readonly Dictionary<string, float> _valores;
        public AudioMixer audioMixer { get; private set; }
        public AudioMixerSnapshot(AudioMixer mixer, Dictionary<string, float> valores)
        {
            audioMixer = mixer;
            _valores = valores;
        }
        /// <summary>
        /// Applies every value at once and ignores timeToReach, whereas Unity blends to the
        /// snapshot over that time.
        /// </summary>
        public void TransitionTo(float timeToReach)
        {
            foreach (KeyValuePair<string, float> v in _valores) audioMixer.SetFloat(v.Key, v.Value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Mask : Behaviour { }

    public class Slider : Behaviour
    {
        public float minValue = 0;
        public float maxValue = 1;
        [SerializeField] float m_Value;
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
        }
        public float normalizedValue
        {
            get { return maxValue == minValue ? 0 : (m_Value - minValue) / (maxValue - minValue); }
            set { this.value = minValue + Mathf.Clamp01(value) * (maxValue - minValue); }
        }
    }

    public class Button : Behaviour
    {
        public void Select() { EventSystems.EventSystem.current.SetSelectedGameObject(gameObject); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        static EventSystem _actual = new EventSystem();
        static EventSystem() { Engine.OnReset += () => _actual = new EventSystem(); }
        public static EventSystem current { get { return _actual; } }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}
