/*
 * While _activado is set, moves the local scale each frame at _velocidad per second toward the
 * starting scale times _escalaFinal, and stops exactly on that target.
 */
using UnityEngine;

public class Escalador : MonoBehaviour {
    public bool _activado;
    public float _escalaFinal = 1.5f;
    public float _velocidad = 2;
    private Vector3 _escalaInicial;

    void Start()
    {
        _escalaInicial = transform.localScale;
    }

    void Update()
    {
        if (_activado)
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, _escalaInicial * _escalaFinal, _velocidad * Time.deltaTime);
        }
    }
}
