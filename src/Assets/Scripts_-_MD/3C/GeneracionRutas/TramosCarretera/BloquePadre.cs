/*
 * Base for road blocks. It holds the anchor where the next block spawns and the block's first and
 * last route targets. SetNextRuta chains the last target to the next block's first target so
 * route-following continues across blocks.
 */
using UnityEngine;

public abstract class BloquePadre : MonoBehaviour {
	public Transform _nextPoint;
	
	public RutaTarget _primerRuta;
	public RutaTarget _ultimoRuta;

	public abstract BloquePadre getBloqueSiguiente();
	
	public RutaTarget GetPrimeroRuta(){
		return _primerRuta;
	}
	
	public void SetNextRuta(RutaTarget nextTarget){
		_ultimoRuta._nextTarget = nextTarget;
	}
}
