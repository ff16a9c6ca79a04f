/*
 * Gaze-clicked purchase button wired to a VRInteractiveItem. Start always activates _playButton
 * and deactivates this object, which also runs OnDisable and drops the click handler.
 */
using UnityEngine;
using VRStandardAssets.Utils;

public class BotonBuy : MonoBehaviour
{

    public string _sku = "SKU";
    public TextMesh _precio;
    public float _precioFloat;
    public GameObject _playButton;
    public VRInteractiveItem _interactiveItems;


    // Use this for initialization
    void Start()
    {
        ComprobarComprado();
    }



    private void OnEnable()
    {
        if (_interactiveItems)
        {
            // The handler is subscribed here and removed in OnDisable, so it is attached only
            // while the object is active.
            _interactiveItems.OnClick += HandleClick;
        }
    }
    private void ComprobarComprado()
    {
        _playButton.SetActive(true);
        this.gameObject.SetActive(false);
    }
    void OnDisable()
    {
        if (_interactiveItems)
        {
            _interactiveItems.OnClick -= HandleClick;
        }
    }





    private void HandleClick()
    {
    }


}
