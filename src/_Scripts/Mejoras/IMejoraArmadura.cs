/*
 * Abstract upgrade task: Armadura raises a level when ActualizarAvance returns true.
 */
using UnityEngine;

public abstract class IMejoraArmadura : MonoBehaviour {

	public abstract bool ActualizarAvance (Armadura armadura, PlayerControl playerControl);

	public abstract string GetInfo ();
}
