/*
 * Holds an Inspector-set offset vector and an _apuntable flag that starts true.
 */
using UnityEngine;

public class Apuntable : MonoBehaviour {

	public Vector3 _offset;

	public bool _apuntable = true;
	
}
