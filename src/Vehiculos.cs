/*
 * Moves a group of CocheDeGrupo cars forward as one, starting it when the player comes close along
 * z or when a linked group changes state, and enabling, disabling and resetting the child cars to
 * match.
 */
using UnityEngine;

public class Vehiculos : MonoBehaviour {

	public float _distanciaParaArrancar = 50;
	public float _velocidadKMH = 100;

	public bool _arrancado = false;

	public Vehiculos _vehiculosUnidos;

	PlayerControl _player;
	Vector3 _posInicial;
	CocheDeGrupo[] _coches;

	float _velocidadMS = 0;


	// Use this for initialization
	void Start () {
		_posInicial = transform.position;
		_player = ManagerReferencias.instance._playerControl;
		_velocidadMS = _velocidadKMH*0.278f;
		_coches = GetComponentsInChildren<CocheDeGrupo>();
	}
	
	// Update is called once per frame
	void Update () {
		if (_vehiculosUnidos != null)
			if (_vehiculosUnidos._arrancado != _arrancado)
				SetArrancado(_vehiculosUnidos._arrancado);
		
		if (_arrancado) {
			transform.position += transform.forward * _velocidadMS * Time.deltaTime;

		} else if (_distanciaParaArrancar > transform.position.z - _player.transform.position.z) {
			SetArrancado(true);
		}
	}

	/// <summary>
	/// Also resets the linked group, then disables this component until Activar is called.
	/// </summary>
	public void VolverInicio()
	{
		if (_vehiculosUnidos != null)
			_vehiculosUnidos.VolverInicio();

		transform.position = _posInicial;
		SetArrancado(false);
		enabled = false;
	}

	void SetArrancado(bool arrancado)
	{
		_arrancado = arrancado;

		foreach (CocheDeGrupo _coche in _coches)
		{
			_coche.SetEnabled(arrancado);
			if (!arrancado)
				_coche.VolverAInicio();
		}
	}

	public void Activar()
	{
		enabled = true;
	}
}
