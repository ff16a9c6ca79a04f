/*
 * Damages the player continuously while the beam's forward ray hits anything on the layer mask,
 * and swaps the beam material when the component is enabled or disabled.
 */
using UnityEngine;

[RequireComponent(typeof(F3DBeam))]
public class LaserDamage : MonoBehaviour {

	public LayerMask _layerMask;

	public Material _laserNoDamageMaterial;
	public Material _laserDamageMaterial;

	F3DBeam _f3dbeam;
	PlayerControl _player;

	public float _damagePerSec = 5000;

	// Use this for initialization
	void Start () {
		_f3dbeam = GetComponent<F3DBeam>();

		_player = ManagerReferencias.instance._playerControl;
	}
	
	// Update is called once per frame
	void Update () {

		RaycastHit hit;
		Ray ray = new Ray(transform.position, transform.forward);
		if (Physics.Raycast(ray, out hit, _f3dbeam.beamLength, _layerMask))
		{
			Debug.Log("Daño laser: " + _damagePerSec * Time.deltaTime);

			// Damage is scaled by frame time so it adds up to _damagePerSec each second: at 60 fps
			// and 5000 it is about 83 per frame.
			_player.RecibeDamage(_damagePerSec*Time.deltaTime, hit.point);
		}
	}

	void OnEnable()
	{
		GetComponent<Renderer>().material = _laserDamageMaterial;
	}
	
	void OnDisable()
	{
		if(_laserNoDamageMaterial != null)
			GetComponent<Renderer>().material = _laserNoDamageMaterial;
	}
}
