using UnityEngine;

public class Niebla : MonoBehaviour {

	// The main camera
	public Camera cameraController;

	float _distancia;

	// Use this for initialization
	void Start () {
	
		// Only the z gap is kept. x and y copy the camera, so the object stays this world-z
		// distance ahead regardless of camera rotation.
		_distancia = transform.position.z - cameraController.transform.position.z;

	}
	
	// Update is called once per frame
	void LateUpdate () {

		transform.position = new Vector3(cameraController.transform.position.x, cameraController.transform.position.y, cameraController.transform.position.z + _distancia);

	}
}
