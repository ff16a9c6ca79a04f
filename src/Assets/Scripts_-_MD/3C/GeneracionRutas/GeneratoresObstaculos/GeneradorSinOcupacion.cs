/*
 * Spawns one of its Transform prefabs at its own position at the end of the first frame, without
 * touching any occupancy grid. The roll uses only the single _probabilidadDeHueco percentage.
 * Random.Range(0,100) with ints yields 0..99, so a value of 30 leads to a spawn in 70 of 100
 * cases.
 */
using UnityEngine;
using System.Collections;

public class GeneradorSinOcupacion : ListaDeProbabilidades {
	public Transform[] _posiblesElementos;
	public float _probabilidadDeHueco;
	public float[] _probabilidadesDeHueco;
	[HideInInspector]
	public bool _hueco;

	// Use this for initialization
	IEnumerator Start () {
		// Delays the roll and the spawn until the end of the first frame.
		yield return new WaitForEndOfFrame();
		if(isHueco()){
			Generar();
		}
	
	}

	protected bool isHueco(){
		float random = Random.Range(0,100);
		return random >= _probabilidadDeHueco;
	} 		 

	public void Generar(){
		CopiarProbabilidadesAntiguas();
        InicializarProbabilidades();
		Transform gameObjInstancia = Instantiate(_posiblesElementos[SeleccionaIndiceAleatorio()], transform.position, transform.rotation);
		gameObjInstancia.parent = transform;

	}


	private void CopiarProbabilidadesAntiguas(){
		// The array is only created when missing, and then its only entry is set from
		// _probabilidadDeHueco. An existing first entry is left as it is.
		if(_probabilidadesDeHueco == null || _probabilidadesDeHueco.Length < 1){
			_probabilidadesDeHueco = new float[1];
			_probabilidadesDeHueco[0] = _probabilidadDeHueco;
		}

		if(_posiblesElementos.Length > 0){
			
			// Null entries are filled with single-value arrays taken from _probabilidades[i], so
			// _probabilidades needs at least as many entries as _multiprobabilidades.
			if(_multiprobabilidades == null || _multiprobabilidades.Length < 1){
				_multiprobabilidades = new ElementoProbabilidad[_posiblesElementos.Length];
			}

			for(int i = 0; i < _multiprobabilidades.Length; i++){
				if(_multiprobabilidades[i] == null){
					_multiprobabilidades[i] = new ElementoProbabilidad(new float[]{_probabilidades[i]});
				}
			}
		}
	}

}
