/*
 * Sets the local x scale to valor / _valorMaximo clamped to 0..1, so 3 of 4 gives 0.75.
 */
using UnityEngine;

public class BarraDeEstadisticas : MonoBehaviour {

	public float _valorMaximo = 1;

	public void CambiarValorBarra (float valor)
	{
		Vector3 escala = transform.localScale;
		transform.localScale = new Vector3 (Mathf.Clamp01 (valor / _valorMaximo), escala.y, escala.z);
	}
}
