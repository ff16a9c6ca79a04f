/*
 * Mission tab button. A click switches ManagerMisiones to this button's mission, and the button
 * shows an on or off material.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using UnityEngine.SceneManagement;

public class BotonMision : MonoBehaviour {

    public int _indiceMision;
    public Material _OffMaterial;
    public Material _OnMaterial;
    public VRInteractiveItem _interactiveItems;
    public ManagerMisiones _managerMisiones;
    private Renderer _renderer;

    // Use this for initialization
    void Start () {
        _renderer = GetComponent<Renderer>();

       

    }

    private void OnEnable()
    {
        if (_interactiveItems)
        {
            _interactiveItems.OnClick += HandleClick;
        }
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
        // Clicking the mission that is already active does nothing.
        if(_managerMisiones._indiceMisionActiva!=_indiceMision)
        {
            _renderer.material = _OnMaterial;
            // The deactivation must come first. DesactivarMision works on the current
            // _indiceMisionActiva, which ActivarMision overwrites, and it calls Desactivar on the
            // previous button.
            _managerMisiones.DesactivarMision();
            _managerMisiones.ActivarMision(_indiceMision);
            _interactiveItems._disabledEvents = true;
        }
    }



    public void Desactivar()
    {
        _renderer.material = _OffMaterial;
        // Reverses the material and the _disabledEvents flag that HandleClick set.
        _interactiveItems._disabledEvents = false;
    }
}
