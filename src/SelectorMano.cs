/*
 * Spawns the equipped armour's arms prefab at the hand anchor and registers its Animator with the
 * references manager.
 */
using UnityEngine;

public class SelectorMano : MonoBehaviour {

	public ManagerReferencias _managerReferencias;
	public Transform _posicionManos;

	// Use this for initialization
	void Start () {
		ManagerArmadura _managerArmadura = SingletonEntreEscenas.Instance.GetComponent<ManagerArmadura>();

		GameObject newMano = Instantiate (_managerArmadura._armaduras[_managerArmadura.GetIndiceEquipado ()]._brazos, _posicionManos.position, _posicionManos.rotation);
		// The offset is added before parenting, while the object has no parent, so it is applied
		// along world axes.
		newMano.transform.localPosition += new Vector3 (-0.011f, -1.087f, -0.698f);
		newMano.transform.parent = _posicionManos;
		_managerReferencias._animatorManos = newMano.GetComponent<Animator> ();
	}
}
