/*
 * Weighted random picker. InicializarProbabilidades takes each entry's weight for the current
 * difficulty and builds running totals. SeleccionaIndiceAleatorio then draws a number in [0,
 * total] and returns the first index whose running total is above it, so it needs initialising
 * first.
 */
using UnityEngine;

public class ListaDeProbabilidades : MonoBehaviour {
	public float[] _probabilidades;
	public ElementoProbabilidad[] _multiprobabilidades;
	private float[] _rangosProbabilidades;
	private float _probabilidadMax;

	protected void InicializarProbabilidades(){
		int indiceDificultad = ManagerDificultad.instance.GetDificultad();
		_rangosProbabilidades = new float[_multiprobabilidades.Length];
		_probabilidadMax = 0;
		for (int i = 0; i < _multiprobabilidades.Length; i++) {
			// A difficulty beyond an entry's last weight reuses that last weight.
			int indiceAjustado = Mathf.Min(indiceDificultad,_multiprobabilidades[i]._probabilidades.Length-1);
			if(i == 0){
				_rangosProbabilidades[i] = _multiprobabilidades[i]._probabilidades[indiceAjustado];
			}else{
				_rangosProbabilidades[i] = _multiprobabilidades[i]._probabilidades[indiceAjustado] + _rangosProbabilidades[i-1];
			}
			_probabilidadMax = _probabilidadMax + _multiprobabilidades[i]._probabilidades[indiceAjustado];
		}
	}

	protected int SeleccionaIndiceAleatorio(){
		// With weights 2, 3 and 5 the totals are 2, 5 and 10, so a draw of 4.1 returns index 1.
		float random = Random.Range(0,_probabilidadMax);
		for (int i = 0; i < _rangosProbabilidades.Length; i++) {
			if(random < _rangosProbabilidades[i]){
				return i;
			}
		}
		// This is reached when the draw equals the maximum, because the float overload of
		// Random.Range can return its upper bound.
		return _rangosProbabilidades.Length - 1;
	}
}
