/*
 * Marks a prefab as an obstacle and lists the matrix cell offsets it occupies relative to its
 * anchor cell. Contiene tests a position against that list by exact component equality.
 */
using UnityEngine;
using System.Collections.Generic;

public class Obstaculo : MonoBehaviour {
	public List<Vector3> ocupacion;

	public bool Contiene(Vector3 posicion){
		foreach(Vector3 posicionOcupada in ocupacion){
			// Exact float comparison, so a match needs identical stored values.
			if(posicion.x == posicionOcupada.x && posicion.y == posicionOcupada.y && posicion.z == posicionOcupada.z){
				return true;
			}
		}
		return false;
	}

}
