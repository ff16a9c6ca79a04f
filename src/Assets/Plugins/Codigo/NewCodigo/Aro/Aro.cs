/*
 * A timed hoop in a chain of hoops under a Mision. Iniciar starts a countdown of _tiempoLimite
 * seconds and shows it on a child TextMesh. Passing through the trigger stops the countdown and
 * starts _nextAro, while running out reports failure to the mission. The last hoop in the chain
 * reports success instead, but only when the mission has a _siguienteMision.
 */
using UnityEngine;

public class Aro : MonoBehaviour
{

    public float _tiempoLimite = 10;
    public Aro _nextAro;
    public GameObject _efectoCruzado;

    Mision _misionAros;
    TextMesh _text;
    Renderer _renderer;
    /// <summary>
    /// Remaining seconds: this counts down from _tiempoLimite, not up.
    /// </summary>
    float _tiempoLimiteTranscurrido;
    /// <summary>
    /// Only this flag guards the countdown and the trigger. Unity still sends trigger messages to a
    /// disabled component, so setting enabled to false alone would not block a second pass.
    /// </summary>
    bool _start;


    void Start()
    {
        _tiempoLimiteTranscurrido = _tiempoLimite;
        _misionAros = GetComponentInParent<Mision>();
        _text = GetComponentInChildren<TextMesh>();
        _renderer = GetComponent<Renderer>();
        ModificarTexto(string.Empty);
    }

    public void Iniciar()
    {
        Debug.Log("Iniciar" + gameObject.name);
        enabled = true;
        _start = true;
        _tiempoLimiteTranscurrido = _tiempoLimite;
        ModificarTexto(string.Empty);
    }

    private void Update()
    {
        if (_start && _tiempoLimiteTranscurrido > 0)
        {
            _tiempoLimiteTranscurrido -= Time.deltaTime;

            if (_tiempoLimiteTranscurrido <= 0)
            {
                Debug.Log("Has fallado en " + gameObject.name);
                _misionAros._misionSuperada = false;
                _misionAros.Fracaso();
                _tiempoLimiteTranscurrido = _tiempoLimite;
                _start = false;
                ModificarTexto(string.Empty);
            }
            else
            {
                // Shown with two decimals, so 7.5 seconds left reads 7.50; the decimal separator
                // follows the current culture.
                ModificarTexto(_tiempoLimiteTranscurrido.ToString("n2"));
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (_start)
        {
            ModificarTexto(string.Empty);
            _tiempoLimiteTranscurrido = _tiempoLimite;
            _start = false;
            Debug.Log("Paso por el aro :" + gameObject.name);
            EfectoCruzado();

            if (_nextAro != null)
            {
                _nextAro.Iniciar();
            }
            else if (_misionAros._siguienteMision != null)
            {
                _misionAros._misionSuperada = true;
                _misionAros.Exito();
            }
            enabled = false;
        }
    }

    private void ModificarTexto(string s)
    {
        // _text is null when there is no TextMesh child, or when Iniciar runs before Start has
        // looked it up.
        if (_text != null)
        {
            _text.text = s;
        }
    }

    private void EfectoCruzado()
    {
        if (_efectoCruzado != null)
        {
            // The effect spawns one unit along world forward from the hoop, with the prefab's own
            // rotation. The hoop's renderer is hidden only when an effect prefab is set.
            Instantiate(_efectoCruzado, transform.position + Vector3.forward, _efectoCruzado.transform.rotation);
            if (_renderer != null)
            {
                _renderer.enabled = false;
            }
        }
    }

    public void ActivarRenderer()
    {
        if(_renderer != null)
        {
            _renderer.enabled = true;
        }
    }
}
