/*
 * In Start, applies the saved music and effects volumes to the mixer's "musicVolume" and
 * "fxVolume" parameters. A missing value is written to PlayerPrefs as 0 and that 0 is applied to
 * the mixer, so the key exists afterwards.
 */
using UnityEngine;
using UnityEngine.Audio;

public class VolumeManager : MonoBehaviour {

    public AudioMixer _audioMixer;

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.HasKey("musicVolume"))
        {
            float musicVolume = PlayerPrefs.GetFloat("musicVolume");
            _audioMixer.SetFloat("musicVolume", musicVolume);
        }
        else
        {
            PlayerPrefs.SetFloat("musicVolume", 0);
            _audioMixer.SetFloat("musicVolume", 0);
        }

        if(PlayerPrefs.HasKey("fxVolume"))
        {
            float fxVolume = PlayerPrefs.GetFloat("fxVolume");
            _audioMixer.SetFloat("fxVolume", fxVolume);
        }
        else
        {
            PlayerPrefs.SetFloat("fxVolume", 0);
            _audioMixer.SetFloat("fxVolume", 0);
        }
    }
}
