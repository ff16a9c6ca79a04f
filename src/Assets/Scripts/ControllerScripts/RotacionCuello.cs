using UnityEngine;

/// <summary>
/// Maps eye axes onto the neck, swapped and negated: yaw to x, -roll to y, -pitch to z.
/// </summary>
public class RotacionCuello : MonoBehaviour
{
    public Transform _ojos;
	
	// Update is called once per frame
	void Update ()
    {
        transform.localEulerAngles = new Vector3(_ojos.localEulerAngles.y, -_ojos.localEulerAngles.z, -_ojos.localEulerAngles.x);
	}
}
