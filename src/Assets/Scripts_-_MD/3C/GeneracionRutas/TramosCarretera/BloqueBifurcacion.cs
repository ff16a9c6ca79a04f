/*
 * Road block that forks. It picks its successor from cumulative weights built once in Awake. When
 * a branch is chosen, it links the route target before the fork to that branch's first target. It
 * also records the branch's last target as _ultimoRuta, so SetNextRuta attaches the following
 * block to the chosen branch.
 */
using UnityEngine;

public class BloqueBifurcacion : BloquePadre {

	public Transform[] _bifurcacionPoints;
	public Transform[] _nextPoints;

	public RutaTarget _targetAntesBifurcacion;
	public Transform[] _rutasBifurcacion;

	private float[] _rangosProbabilidades;

	public BloquePadre[] _posiblesBloques;
	public float[] _probabilidades;
	float _probabilidadMax;

	// Use this for initialization

	public void Awake(){
		_rangosProbabilidades = new float[_probabilidades.Length];
		for (int i = 0; i < _probabilidades.Length; i++) {
			if(i == 0){
				_rangosProbabilidades[i] = _probabilidades[i];
			}else{
				// Running sum of the weights. For example, weights 1, 3 and 2 give ranges 1, 4 and
				// 6 with a max of 6.
				_rangosProbabilidades[i] = _probabilidades[i] + _rangosProbabilidades[i-1];
			}
			_probabilidadMax  = _probabilidadMax + _probabilidades[i];
		}
	}


	void Update () {
	
	}
	
	public override BloquePadre getBloqueSiguiente(){
		// The float overload can return the max itself; a value not below any range falls back to
		// the last index.
		float random = Random.Range(0,_probabilidadMax);
		int indice = _rangosProbabilidades.Length - 1;
		for (int i = 0; i < _rangosProbabilidades.Length; i++) {
			if(random < _rangosProbabilidades[i]){
				indice = i;
				break;
			}
		}

		return _posiblesBloques[indice];
	}

	public RutaTarget SeleccionarRutaCompi(int indiceRuta){
		// Each branch route starts at the first child of its transform, and following _nextTarget
		// until null finds the branch's end.
		RutaTarget rutaInicio = _rutasBifurcacion[indiceRuta].GetChild(0).GetComponent<RutaTarget>();
		_targetAntesBifurcacion._nextTarget = rutaInicio;
		RutaTarget rutaActual = rutaInicio;
		while(rutaActual._nextTarget != null){
			rutaActual = rutaActual._nextTarget;
		}
		_ultimoRuta = rutaActual; 
		return rutaInicio;
	}

}
