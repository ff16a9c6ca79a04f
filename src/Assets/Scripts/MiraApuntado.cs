/*
 * Each frame, places this marker over its target at the target's Apuntable offset and turns it
 * toward the player; with no target it is parked at (1000,1000,1000).
 */
using UnityEngine;

public class MiraApuntado : MonoBehaviour {

	public Transform _target;
	public Vector3 _targetOffset;

	public Material _miraApuntadoMat;
	Crosshair3D _mira;
	PlayerControl _player;

	void Start()
	{

		_mira = ManagerReferencias.instance._mira;
		_player = ManagerReferencias.instance._playerControl;

	}

	// Update is called once per frame
	void Update () {
	
		if(_target != null)
		{

			Apuntable _apuntableAux = _target.GetComponent<Apuntable>();

			// If the target has no Apuntable, the last offset read stays in use.
			if(_apuntableAux != null)
			{
				_targetOffset = _apuntableAux._offset;
			}

			transform.position = _target.position + _targetOffset;

			transform.LookAt(_player.transform.position);

		}
		else
		{

			transform.position = Vector3.one * 1000.0f;

		}

	}
}
