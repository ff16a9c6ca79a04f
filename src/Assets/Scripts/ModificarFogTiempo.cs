/*
 * On trigger entry, records the fog manager's current fog settings. A coroutine then blends from
 * those values toward this component's values over _tiempoCambio seconds, sending one interpolated
 * set to the fog manager each frame.
 */
using UnityEngine;
using System.Collections;

public class ModificarFogTiempo : MonoBehaviour {

	public Texture2D _FogTexture;
	public float _FogStart = 10.0f;
	public float _FogEnd = 120.0f;
	public float _FogDensity = 1.0f;

	public float _AlturaMin = -4.0f;
	public float _AlturaMax = 150.0f;
	public float _tiempoCambio = 5.0f;

	private float _tiempoTranscurrido;

	private float _FogStartIni;
	private float _FogEndIni;
	private float _FogDensityIni;

	private float _AlturaMinIni;
	private float _AlturaMaxIni;

	void OnTriggerEnter(Collider other)
	{

		FogManager _fogManager = ManagerReferencias.instance._fogManager;

		// Establezco el inicio de la transición

		_FogStartIni = _fogManager._FogStart;
		_FogEndIni = _fogManager._FogEnd;
		_FogDensityIni = _fogManager._FogDensity;

		_AlturaMinIni = _fogManager._AlturaMin;
		_AlturaMaxIni = _fogManager._AlturaMax;

		StartCoroutine(CambioFogTemporal());

	}

	IEnumerator CambioFogTemporal()
	{

		FogManager _fogManager = ManagerReferencias.instance._fogManager;

		// Elapsed time is kept in a field, not a local, so any coroutine running on this component
		// shares the same counter.
		while(_tiempoTranscurrido <= _tiempoCambio)
		{

			// E.g. with _tiempoCambio 5 and 2.5 s elapsed, the factor is 0.5, halfway between the
			// recorded and target values.
			float _factorLerp = _tiempoTranscurrido / _tiempoCambio;

			float _fogStartActual = Mathf.Lerp(_FogStartIni, _FogStart, _factorLerp);
			float _fogEndActual = Mathf.Lerp(_FogEndIni, _FogEnd, _factorLerp);
			float _fogDensityActual = Mathf.Lerp(_FogDensityIni, _FogDensity, _factorLerp);

			float _alturaMinActual = Mathf.Lerp(_AlturaMinIni, _AlturaMin, _factorLerp);
			float _alturaMaxActual = Mathf.Lerp(_AlturaMaxIni, _AlturaMax, _factorLerp);

			_fogManager.CambiarFog(_FogTexture, _fogStartActual, _fogEndActual, _fogDensityActual,
				_alturaMinActual, _alturaMaxActual);

			_tiempoTranscurrido += Time.deltaTime;
			yield return new WaitForEndOfFrame();

		}

		// Resetting here lets the next trigger entry start its transition from zero.
		_tiempoTranscurrido = 0.0f;

	}

}
