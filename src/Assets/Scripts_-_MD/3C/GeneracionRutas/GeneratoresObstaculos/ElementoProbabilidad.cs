/*
 * Serializable wrapper holding one element's array of probability weights.
 */
using UnityEngine;

[System.Serializable]
public class ElementoProbabilidad{
	[SerializeField]
	public float[] _probabilidades;

	public ElementoProbabilidad(float[] probabilidades){
		_probabilidades = probabilidades;
	}
}
