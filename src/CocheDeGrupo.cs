/*
 * One car inside a group driven by a Vehiculos parent: it picks a random speed, stays disabled
 * until the group enables it through SetEnabled, and is pinned to its starting position while the
 * group is stopped. Update only copies the parent's started flag, so the forward motion comes from
 * the parent moving.
 */
using UnityEngine;
using System.Collections;

public class CocheDeGrupo : MonoBehaviour {
	
	
	public Vector2 _rangoDeVelocidadKMH;
	public LayerMask _maskParaRayDeChoque;

	private bool _arrancado = false;

	Vector3 _posicionAnterior;
	Vector3 _posicionInicial;

	[HideInInspector]
	public float _velocidadMS;
	
	Vehiculos _grupoVehiculos;

	AudioSource _audioSource;


	// Use this for initialization
	void Start () {
		_posicionAnterior = transform.position;
		_posicionInicial = transform.position;
		// Random km/h between x and y, converted to m/s, e.g. 90 km/h gives 25.02.
		_velocidadMS = Random.Range(_rangoDeVelocidadKMH.x, _rangoDeVelocidadKMH.y) * 0.278f;
		_grupoVehiculos = GetComponentInParent<Vehiculos>();
		_audioSource = GetComponent<AudioSource>();
		// Starts disabled; Vehiculos.SetArrancado turns it on together with the rest of the group.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		_arrancado = _grupoVehiculos._arrancado;
		if (_arrancado) {
			
		} else {
			transform.position = _posicionInicial;
		}
	}
	
	/// <summary>
	/// Every 0.5 s casts a ray along -up reaching speed+20 units, and on the first hit copies the
	/// other car's speed and stops polling.
	/// </summary>
	IEnumerator ComprobarChoque()
	{
		bool _teChocas = false;
		while(!_teChocas)
		{
			if(_arrancado)
			{
				Ray ray = new Ray(transform.position, transform.up*-1);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit, _velocidadMS+20, _maskParaRayDeChoque))
				{
					// *********** CHOQUE ***********
					// Asignar velocidades iguales a los dos coches
					// Si choca... recibirá la velocidad del coche con el que choque
					
					CocheDeGrupo cocheAChocar = hit.transform.GetComponent<CocheDeGrupo>();
					
					if(cocheAChocar == null)
					{
						cocheAChocar = hit.transform.GetComponentInParent<CocheDeGrupo>();
					}
					
					_velocidadMS = cocheAChocar._velocidadMS;
					
					_teChocas = true;
				}
				
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public void VolverAInicio()
	{
		transform.position = _posicionInicial;
	}

	public void SetEnabled(bool newEnabled)
	{
		enabled = newEnabled;
		// Audio follows the enabled state only when an AudioSource exists, and playback restarts
		// each time the car is enabled.
		if (_audioSource != null) {
			_audioSource.enabled = newEnabled;
			if (newEnabled) {
				_audioSource.Play ();
			}
		}
	}
}
