using UnityEngine;

[System.Serializable]
public class Bala : MonoBehaviour {
  
	
	public float _velocidadKMH;
  	[HideInInspector]
  	public float _velocidadMS;
  	public GameObject _explosion;
  	public LayerMask _layerMask;

	PlayerControl _player;
	public float _damage = 10;
	public float _RayCastMultiplier = 2;
	
	// Use this for initialization
	void Start () {
		// 0.278 is roughly 1000/3600, which converts km/h to m/s. For example, 100 km/h becomes
		// 27.8 m/s.
		_velocidadMS = _velocidadKMH*0.278f;
		_player = ManagerReferencias.instance._playerControl;
	}
    
	// Update is called once per frame
	void Update ()
	{
		Vector3 _desplazamiento = transform.forward * Time.deltaTime * _velocidadMS;
		RaycastHit hit;
		// The ray reaches _RayCastMultiplier times this frame's step, so a hit is found before the
		// bullet moves past it. For example, 27.8 m/s over a 0.02 s frame is 0.556 m, so the ray
		// is 1.112 m.
		if (Physics.Raycast (transform.position, transform.forward, out hit, _desplazamiento.magnitude*_RayCastMultiplier, _layerMask)) {
			// Cuando colisiona con algo primero mira si en el enemigo hay algún script que reciba daño y en caso de que lo reciba
			ComprobarChoqueConDamageable (hit);
			
			// Cuando colisiona con algo la destruye y hace el fx
			Explosion (hit);
		}
		// Posicion Bala
		transform.Translate (_desplazamiento, Space.World);
		Debug.DrawLine (transform.position, transform.position + _desplazamiento, Color.green, 1.0f);
	}

    void ComprobarChoqueConDamageable(RaycastHit hit)
    {
		// Searching up the parents lets a hit on a child collider damage the component on its
		// root.
		iDamageable damageScript = hit.collider.GetComponentInParent<iDamageable> ();
		if (damageScript != null) {
			damageScript.RecibeDamage (_damage, hit.point);
		}
    }
    
	void Explosion (RaycastHit hit)
		{
			// *********** CHOQUE ***********

			// Efecto partícula explosión
			Instantiate (_explosion, hit.point, _explosion.transform.rotation);
			// Destroy is deferred to the end of the frame, so the Translate below still runs once.
			OnBalaDestroy ();
		}
 
    void OnBalaDestroy ()
		{
			Destroy (gameObject);
		}
}
