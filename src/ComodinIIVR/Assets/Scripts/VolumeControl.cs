/*
 * Maps a slider's 0–1 position linearly onto a volume window of width _rangoVolumen centered on
 * _centroVolumen. It saves the volume under the _volume key and sets the mixer parameter of the
 * same name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class VolumeControl : MonoBehaviour {
    private Slider _slider;
    public AudioMixer _audioMixer;
    public int _centroVolumen;
    public string _volume="musicVolume";
    public int _rangoVolumen=40;

    // Use this for initialization
    void Start()
    {
        _slider = GetComponent<Slider>();
        if (PlayerPrefs.HasKey(_volume))
        {
            // Example: with center -10 and range 40, a saved -10 puts the slider at 0.5, and the
            // slider's ends give -30 and 10.
            VolumeToSlider(PlayerPrefs.GetFloat(_volume));
        }
        else
        {
            // With no saved value, the slider's current position is applied to the mixer and
            // saved.
            SliderToVolume();
        }


    }

    void VolumeToSlider(float volume)
    {
        // rango/2 uses integer division, so an odd range of 41 uses 20.
        _slider.normalizedValue= (volume - _centroVolumen +_rangoVolumen/2)/_rangoVolumen;
    }
    public void SliderToVolume()
    {

        float volume =_slider.normalizedValue* _rangoVolumen + (_centroVolumen - _rangoVolumen / 2);
        PlayerPrefs.SetFloat(_volume, volume);

        _audioMixer.SetFloat(_volume, volume);



    }
}
