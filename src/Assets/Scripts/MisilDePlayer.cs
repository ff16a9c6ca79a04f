using UnityEngine;

// Vuela y hace daño como una Bala, siguiendo a su target; sin target sigue recto
public class MisilDePlayer : Bala {
	[HideInInspector]
	public Transform _target;
	[HideInInspector]
	public Vector3 _offsetTarget;

	void LateUpdate ()
	{
		if (_target != null)
		{
			transform.LookAt(_target.position + _offsetTarget);
		}
	}
}
