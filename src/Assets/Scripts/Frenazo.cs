/*
 * Any collider entering this trigger turns off the shared player's automatic acceleration and logs
 * it.
 */
using UnityEngine;

public class Frenazo : MonoBehaviour {

	private PlayerControl _player;

	// Use this for initialization
	void Start () {
	
		_player = ManagerReferencias.instance._playerControl;

	}

	void OnTriggerEnter(Collider other)
	{

		Debug.Log("Frenazo!");

		_player._modoAceleracionAuto = false;

	}
	
}
