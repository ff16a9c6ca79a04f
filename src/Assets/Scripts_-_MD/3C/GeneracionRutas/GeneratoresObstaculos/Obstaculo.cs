using UnityEngine;
using System.Collections.Generic;

public class Obstaculo : MonoBehaviour {
	public List<Vector3> ocupacion;

	public bool Contiene(Vector3 posicion){
		foreach(Vector3 posiocionOcupada in ocupacion){
			if(posicion.x == posiocionOcupada.x && posicion.y == posiocionOcupada.y && posicion.z == posiocionOcupada.z){
				return true;
			}
		}
		return false;
	}

}
