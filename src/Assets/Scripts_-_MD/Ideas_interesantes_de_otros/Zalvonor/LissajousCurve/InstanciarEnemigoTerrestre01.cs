/*
 * In Awake, spawns one ground drone at a randomly chosen spawn point, gives it the two patrol
 * transforms and parents it to that spawn point.
 */
using UnityEngine;

public class InstanciarEnemigoTerrestre01 : MonoBehaviour {

	public DronTerrestre01 _enemigo;
	public Transform[] _posicionesDeInstanciacion;

	public Transform _PatrullaA;
	public Transform _PatrullaB;
	// Use this for initialization
	void Awake () {
		
		// The int overload excludes the max, so the index always lies within the array.
		int index = Random.Range(0,_posicionesDeInstanciacion.Length);
		DronTerrestre01 enemigoInstanciado =  Instantiate(_enemigo, _posicionesDeInstanciacion[index].position, _posicionesDeInstanciacion[index].rotation);
		enemigoInstanciado._posicionPatrullaA = _PatrullaA;
		enemigoInstanciado._posicionPatrullaB = _PatrullaB;
		enemigoInstanciado.transform.parent = _posicionesDeInstanciacion[index];

	}
}
