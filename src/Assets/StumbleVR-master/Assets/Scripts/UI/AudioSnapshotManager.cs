/*
 * Switches the audio mixer to the assigned snapshot on Start, with a 0.01-second transition.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;


public class AudioSnapshotManager : MonoBehaviour
{

    public AudioMixerSnapshot _snapshotAtStart;

    // Use this for initialization
    void Start()
    {
        _snapshotAtStart.TransitionTo(.01f);
    }
}
