/*
 * Any collider entering this trigger switches the shared player to this component's control mode.
 */
using UnityEngine;

public class CambiadorModo : MonoBehaviour {

	private PlayerControl _player;

	public PlayerControl.ControlMode _modo;

	void Start()
	{

		_player = ManagerReferencias.instance._playerControl;

	}

	void OnTriggerEnter(Collider other)
	{

		_player.CambiarModo(_modo);

	}
}
