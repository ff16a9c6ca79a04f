/*
 * Scene-wide registry of player, hand animator, tutorial, camera fade, crosshair, input, fog and
 * death-screen references. Other scripts reach it through the static instance that Awake sets.
 */
using UnityEngine;

using VRStandardAssets.Utils;

public class ManagerReferencias : MonoBehaviour {

    public static ManagerReferencias instance;
    public PlayerControl _playerControl;
    public Animator _animatorManos;
    public InstructorTutorial _instructor;
    public VRCameraFade _cameraFade;
    public Crosshair3D _mira;
    public LoadingInstrucciones _instrucciones;
    public VRInput _vrInput;
    public DaydreamInput _daydreamInput;
    public FogManager _fogManager;
    public EscenaMuerte _escenaMuerte;

    void Awake()
    {
        instance = this;
    }
}
