/*
 * Owns the boolean occupancy grid shared by its IGenerador children. In Start it runs each child
 * exactly once, in random order, passing itself so every generator reads and marks the same grid.
 * When the object is selected, it draws a gizmo sphere per cell: red when occupied, green when
 * free.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatrizGeneracionAleatoria : MonoBehaviour {
    /// <summary>
    /// Cell count per axis. Each value is truncated to int when the grid is allocated.
    /// </summary>
    public Vector3 _dimensiones;
    /// <summary>
    /// World spacing between neighbouring cells along each axis.
    /// </summary>
    public Vector3 _dimensionesEscala = Vector3.one;
    public float _escalaGizmo = 0.1f;
    public Vector3 _centroMatriz = Vector3.zero;
	[HideInInspector]
	public bool[,,] _matrizOcupacion;
	private IGenerador[] _Generadores;
	
	// Use this for initialization
	void Start () {
		// Inicializar matriz de generación.
		_matrizOcupacion = new bool[(int)_dimensiones.x, (int)_dimensiones.y, (int)_dimensiones.z];
		// Obtener los generadores.
		_Generadores = GetComponentsInChildren<IGenerador>();
		// Definir un orden de comprobación aleatorio.
		List<int> indicesGeneradoresPendientes = new List<int>();
		for(int i = 0; i < _Generadores.Length; i++){
			indicesGeneradoresPendientes.Add(i);
		}
		
		// Iterar hasta haberse ejecutado todos.
		while(indicesGeneradoresPendientes.Count > 0){
			// Taking a random pending index and removing it gives a random permutation, so no
			// generator always gets first claim on cells.
			int indiceSeleccionado = Random.Range(0, indicesGeneradoresPendientes.Count);
			int indiceEnLista = indicesGeneradoresPendientes[indiceSeleccionado];
			indicesGeneradoresPendientes.RemoveAt(indiceSeleccionado);
			IGenerador generador = _Generadores[indiceEnLista];
			generador.Genera(this);
		}
	}

	void OnDrawGizmosSelected(){
		if(_matrizOcupacion != null)
        {
			for(int i = 0; i < _dimensiones.x; i++){
				for(int j = 0; j < _dimensiones.y; j++){
					for(int k = 0; k < _dimensiones.z; k++){
						if(_matrizOcupacion[i,j,k]){
							Gizmos.color = Color.red;
						}else{
							Gizmos.color = Color.green;
						}
                        // Uses the same cell-to-world formula as the generators, so the spheres
                        // line up with spawned obstacles.
                        Gizmos.DrawSphere(_centroMatriz + transform.position + Vector3.right * i * _dimensionesEscala.x + Vector3.up * j * _dimensionesEscala.y + Vector3.forward * k * _dimensionesEscala.z,_escalaGizmo);
					}
				}
			}
		}
	}
}
