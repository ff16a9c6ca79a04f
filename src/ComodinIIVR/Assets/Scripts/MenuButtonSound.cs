using UnityEngine;
using VRStandardAssets.Utils;

public class MenuButtonSound : MonoBehaviour {

    public AudioSource _audioSourceOver;
    public AudioSource _audioSourceClick;
    public VRInteractiveItem _interactiveItem;
    private bool _overLastFrame;             // Whether or not the user was looking at the item during the last frame.



    private void OnEnable()
    {
        if (_interactiveItem)
        {
            _interactiveItem.OnClick += HandleClick;
        }
    }


    void OnDisable()
    {
        if (_interactiveItem)
        {
            _interactiveItem.OnClick -= HandleClick;
        }
    }

    /// <summary>
    /// Unlike OnEnable, this reads _interactiveItem without a null check, so it must be set.
    /// </summary>
    private void Update()
    {
        // Whether the user is looking at the item this frame.
        bool isLookingAtItem = _interactiveItem.IsOver;

        // The hover sound plays only on the frame the gaze enters, not while it stays or when it
        // leaves.
        if (isLookingAtItem != _overLastFrame)
        {
            if(isLookingAtItem && _audioSourceOver!=null)
                _audioSourceOver.Play();
        }
        _overLastFrame = isLookingAtItem;
    }

    private void HandleClick()
    {
        if (_audioSourceClick != null)
            _audioSourceClick.Play();
    }
}
