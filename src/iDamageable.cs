/*
 * Contract for anything that takes a damage amount at a world impact point.
 */
using UnityEngine;

public interface iDamageable {
	void RecibeDamage(float damage, Vector3 impactPoint);
}
