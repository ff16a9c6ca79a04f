/*
 * Waits until the player comes within _distanciaInicio along z. It then calls the inherited
 * Generar over and over, with a random pause between calls.
 */
using UnityEngine;
using System.Collections;

public class GeneradorIntermitente : GeneradorSinOcupacion {

    public Vector2 _tiempoEntreGeneraciones;
    public float _distanciaInicio;
    private PlayerControl _player;

    // Use this for initialization
    void Start()
    {
        _player = ManagerReferencias.instance._playerControl;
    }
    IEnumerator BucleGenerador()
    {
        while (true)
        {
            Generar();
            // Each cycle draws a new pause between x and y seconds.
            yield return new WaitForSeconds(Random.Range(_tiempoEntreGeneraciones.x, _tiempoEntreGeneraciones.y));
        }
    }

	// Update is called once per frame
	void Update () {
        if (transform.position.z - _player.transform.position.z < _distanciaInicio)
        {
            StartCoroutine(BucleGenerador());
            // Disabling the component stops Update, so the loop starts only once. The coroutine
            // keeps running on the disabled component.
            enabled = false;
        }
    }
}
