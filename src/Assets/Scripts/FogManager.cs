/*
 * Holds a set of fog values: texture, start and end distance, density, and a height range.
 * CambiarFog overwrites all of them at once, and ReiniciarFog puts back the values the fields held
 * when Awake ran.
 */
using UnityEngine;

public class FogManager : MonoBehaviour {
	public Texture2D _FogTexture;
	public float _FogStart = 10.0f;
	public float _FogEnd = 120.0f;
	public float _FogDensity = 1.0f;
	public float _AlturaMin = -4.0f;
	public float _AlturaMax = 150.0f;

	private Texture2D _FogTextureIni;
	private float _FogStartIni;
	private float _FogEndIni;
	private float _FogDensityIni;
	private float _AlturaMinIni;
	private float _AlturaMaxIni;

	/// <summary>
	/// Stores the Inspector values once as the baseline, so later CambiarFog calls never change
	/// what ReiniciarFog restores.
	/// </summary>
	void Awake()
	{
		_FogTextureIni = _FogTexture;
		_FogStartIni = _FogStart;
		_FogEndIni = _FogEnd;
		_FogDensityIni = _FogDensity;
		_AlturaMinIni = _AlturaMin;
		_AlturaMaxIni = _AlturaMax;
	}

	public void CambiarFog(Texture2D textura, float start, float end, float density, float alturaMin, float alturaMax)
	{
		_FogTexture = textura;
		_FogStart = start;
		_FogEnd = end;
		_FogDensity = density;
		_AlturaMin = alturaMin;
		_AlturaMax = alturaMax;
	}

	public void ReiniciarFog()
	{
		CambiarFog(_FogTextureIni, _FogStartIni, _FogEndIni, _FogDensityIni, _AlturaMinIni, _AlturaMaxIni);
	}
}
