using UnityEngine;

[ExecuteInEditMode]
public class GiraHombro : MonoBehaviour {

	public Transform _target;
	public Vector3 _angleOffset;

	// Update is called once per frame
	void Update () {
	

		transform.LookAt(_target.position);

		// The offset is added after LookAt each frame, so it does not accumulate.
		transform.localEulerAngles = transform.localEulerAngles + _angleOffset;

	}
}
