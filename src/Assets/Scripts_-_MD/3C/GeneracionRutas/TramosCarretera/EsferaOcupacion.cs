/*
 * Toggle sphere for editing an obstacle's footprint. Whenever _seleccionada changes, it adds or
 * removes _posicion in the parent Obstaculo's occupancy list and turns green or red.
 */
using UnityEngine;

public class EsferaOcupacion : MonoBehaviour {
	
	public Vector3 _posicion;
	public bool _seleccionada;
	private Material _material;
	public Obstaculo _obstaculo;
	/// <summary>
	/// Starts true, so an unselected sphere removes its position on its first Update, while a
	/// selected one changes nothing until toggled.
	/// </summary>
	private bool _seleccionadoAnterior = true;
	
	// Use this for initialization
	void Start () {
		_material = GetComponent<Renderer>().material;
		_obstaculo = transform.parent.GetComponent<Obstaculo>();
	}
	// Update is called once per frame
	void Update () {
		if(_seleccionadoAnterior != _seleccionada){
			if(_seleccionada){
				_material.color = Color.green;
				AgregarmeMatrizOcupacion();
			}else{
				_material.color = Color.red;
				BorrarmeDeMatrizOcupacion();
			}
		}
		
		_seleccionadoAnterior = _seleccionada;
		
		if(_seleccionada){
			_material.color = Color.green;
		}else{
			_material.color = Color.red;
		}
	}

	private void BorrarmeDeMatrizOcupacion(){
		_obstaculo.ocupacion.Remove(_posicion);
		
	}
	private void AgregarmeMatrizOcupacion(){
		// Add does not check for duplicates, and List.Remove deletes only the first matching
		// entry.
		_obstaculo.ocupacion.Add(_posicion);
	}
}
