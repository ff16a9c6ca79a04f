/*
 * Road block that chooses its successor by weights that depend on difficulty. Awake first copies
 * the single-value probabilities into the per-difficulty arrays. It then builds cumulative ranges
 * from each array's entry for the current difficulty.
 */
using UnityEngine;

[System.Serializable]
public class BloqueProbabilidad{
	[SerializeField]
	public float[] _probabilidades;
	
	public BloqueProbabilidad(float[] probabilidades){
		_probabilidades = probabilidades;
	}
}

public class BloqueSimple : BloquePadre {

	
	public BloquePadre[] _posiblesBloques;
	public float[] _probabilidades;
	public BloqueProbabilidad[] _multiprobabilidades;
	
	private float[] _rangosProbabilidades;	
	private float _probabilidadMax;
	
	void Awake(){
		CopiarProbabilidadesAntiguas();
		int indiceDificultad = ManagerDificultad.instance.GetDificultad();
		_rangosProbabilidades = new float[_multiprobabilidades.Length];
		for (int i = 0; i < _multiprobabilidades.Length; i++) {
			// Clamps to each array's last entry. For example, difficulty 3 with an array of 2
			// weights uses index 1.
			int indiceAjustado = Mathf.Min(indiceDificultad,_multiprobabilidades[i]._probabilidades.Length-1);
			if(i == 0){
				_rangosProbabilidades[i] = _multiprobabilidades[i]._probabilidades[indiceAjustado];
			}else{
				// Example: chosen weights 2, 0 and 5 give ranges 2, 2 and 7. A roll of 4 picks
				// index 2, and the zero-weight block can never be chosen.
				_rangosProbabilidades[i] = _multiprobabilidades[i]._probabilidades[indiceAjustado] + _rangosProbabilidades[i-1];
			}
			_probabilidadMax  = _probabilidadMax + _multiprobabilidades[i]._probabilidades[indiceAjustado];
		}
	}
	
	public override BloquePadre getBloqueSiguiente(){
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
	
	private void CopiarProbabilidadesAntiguas(){
		if(_posiblesBloques.Length > 0){
			// Rebuilt when shorter than the block list, which discards any existing entries.
			if(_multiprobabilidades == null || _multiprobabilidades.Length < _posiblesBloques.Length){
				_multiprobabilidades = new BloqueProbabilidad[_posiblesBloques.Length];
			}
			
			for(int i = 0; i < _posiblesBloques.Length; i++){
				if(_multiprobabilidades[i] == null){
					_multiprobabilidades[i] = new BloqueProbabilidad(new float[]{_probabilidades[i]});
				}else if(_multiprobabilidades[i]._probabilidades == null || _multiprobabilidades[i]._probabilidades.Length < 1){
					_multiprobabilidades[i] = new BloqueProbabilidad(new float[]{_probabilidades[i]});
				}else{
					// Slot 0 is always overwritten from _probabilidades, which must have at least
					// as many entries as _posiblesBloques.
					_multiprobabilidades[i]._probabilidades[0] = _probabilidades[i];
				}
			}
		}
	}
}
