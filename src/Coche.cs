/*
 * Drives one car straight along its forward axis once started, and reports any collision or
 * trigger contact to its mission as a failure.
 */
using UnityEngine;
using System.Collections;

public class Coche : MonoBehaviour {

	public float _velocidad = 1;
	public float _velocidadAleatoriedad = 50;
	public float _inicioRetardado;

	public Mision _mision;
	public bool _arrancado = false;

	float _velocidadMS;
	Vector3 _posInicial;


	// Use this for initialization
	IEnumerator Start () {
		_posInicial = transform.position;
		// _velocidadMS stays 0 until this delay ends, so a car started earlier does not move until
		// then.
		yield return new WaitForSeconds(_inicioRetardado);
		// Adds a uniform random offset within ±_velocidadAleatoriedad km/h, only if the car was
		// already started when the delay ended.
		if(_arrancado)
			_velocidad = _velocidad + UnityEngine.Random.Range(-_velocidadAleatoriedad, _velocidadAleatoriedad);
		
		// 0.278 converts km/h to m/s: 100 km/h gives 27.8 m/s.
		_velocidadMS = _velocidad*0.278f;
	}
	
	// Update is called once per frame
	void Update () {
		if(_arrancado)
			transform.Translate (Time.deltaTime * _velocidadMS * transform.forward, Space.World);
	}

	public void Arrancar()
	{
		_arrancado = true;
	}
	public void VolverInicio(){
		transform.position = _posInicial;
		_arrancado = false;
	}

    void OnCollisionEnter(Collision collision)
    {
		Debug.Log ("CHOQUE!!!!!!!");
		_mision.Fracaso();
    }
    void OnTriggerEnter(Collider other)
    {
		Debug.Log ("CHOQUE!!!!!!!");
		_mision.Fracaso();
    }
}
