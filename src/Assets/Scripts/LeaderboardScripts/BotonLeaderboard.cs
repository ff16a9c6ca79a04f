/*
 * One button in a group that switches between leaderboards. A click on a button that is not
 * already active tells ManagerGrupoBotones to deactivate the current one and activate this index.
 * Activar shows this button's leaderboard with the on material and sets the interactive item's
 * _disabledEvents flag; Desactivar reverses all of that.
 */
using UnityEngine;
using VRStandardAssets.Utils;

public class BotonLeaderboard : BotonActivable
{
    public ManagerGrupoBotones _grupoBotones;
    public int _indiceBoton;
    public Material _onMaterial;
    public Material _offMaterial;

    public GameObject _myLeaderboard;

    private Renderer _renderer;

    public VRInteractiveItem _interactiveItems;

    void Awake()
    {
        _renderer = GetComponent<Renderer>();
    }

    private void OnEnable()
    {
        // The subscription is skipped when no interactive item is assigned.
        if (_interactiveItems)
        {
            _interactiveItems.OnClick += HandleClick;
        }
    }

    private void OnDisable()
    {
        if (_interactiveItems)
        {
            _interactiveItems.OnClick -= HandleClick;
        }
    }

    public override void Activar()
    {
        _renderer.material = _onMaterial;
        _myLeaderboard.SetActive(true);
        _interactiveItems._disabledEvents = true;
    }

    public override void Desactivar()
    {
        _renderer.material = _offMaterial;
        _myLeaderboard.SetActive(false);
        // Also reactivates the interactive item's object.
        _interactiveItems.gameObject.SetActive(true);
        _interactiveItems._disabledEvents = false;
    }

    private void HandleClick()
    {
        if(_grupoBotones._indiceBotonActivo == _indiceBoton)
        {
            return;
        }

        _grupoBotones.DesactivarBoton();
        _grupoBotones.ActivarBoton(_indiceBoton);
    }
}
