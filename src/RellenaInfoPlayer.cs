/*
 * Fills three TextMeshes with total capsules and total and record distance, one frame after start.
 */
using UnityEngine;
using System.Collections;

public class RellenaInfoPlayer : MonoBehaviour {

	public TextMesh _totalCoins;
	public TextMesh _totalDistance;
	public TextMesh _recordDistance;

	IEnumerator Start ()
	{
		yield return null;
		_totalCoins.text = Muerte.instance.GetMonedasTotales() + string.Empty;
		// Stored floats are truncated to whole numbers, e.g. 1234.9 shows as 1234.
		_totalDistance.text = (int)PlayerPrefs.GetFloat("Mision1TotalDistance") + string.Empty;
		_recordDistance.text = (int)PlayerPrefs.GetFloat("Mision1Distance") + string.Empty;
	}
}
