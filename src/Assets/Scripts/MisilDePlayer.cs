using UnityEngine;

public class MisilDePlayer : MonoBehaviour {
	public float _velocidadKMH;
	public GameObject _explosion;
	public LayerMask _layerMask;
	public float _damage = 10;
	public float _RayCastMultiplier = 2;
	[HideInInspector]
	public Transform _target;
	[HideInInspector]
	public Vector3 _offsetTarget;
	float _velocidadMS;

	void Start ()
	{
		_velocidadMS = _velocidadKMH*0.278f;
	}

	void Update ()
	{
		// Sin target sigue recto
		if (_target != null)
		{
			transform.LookAt(_target.position + _offsetTarget);
		}
		Vector3 _desplazamiento = transform.forward * Time.deltaTime * _velocidadMS;
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit, _desplazamiento.magnitude*_RayCastMultiplier, _layerMask))
		{
			iDamageable damageScript = hit.collider.GetComponentInParent<iDamageable> ();
			if (damageScript != null)
			{
				damageScript.RecibeDamage (_damage, hit.point);
			}
			Instantiate (_explosion, hit.point, _explosion.transform.rotation);
			Destroy (gameObject);
			return;
		}
		transform.Translate (_desplazamiento, Space.World);
	}
}
