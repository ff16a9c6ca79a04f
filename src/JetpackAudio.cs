using UnityEngine;

public class JetpackAudio : MonoBehaviour {

	public Transform _cameraTracker;
	AudioSource _audioSource;
	

	// Use this for initialization
	void Start () {
		_audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		float anguloY = _cameraTracker.eulerAngles.y;
		Debug.Log("Angulo: "+anguloY);
		// Maps 0..360 to -180..180 so the pan is signed. 90 degrees gives 1 and -90 gives -1.
		if(anguloY > 180){
			anguloY -= 360;
		}
		_audioSource.panStereo = anguloY/90;
	}
}
