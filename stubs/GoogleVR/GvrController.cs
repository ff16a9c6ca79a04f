// Stand-in for Google VR's Daydream controller (a device): no controller connected and nothing pressed
// unless the host (Engine.SetDaydream, PressDaydreamClick, TouchDaydream...) says so.
using UnityEngine;

public enum GvrConnectionState { Error, Disconnected, Scanning, Connecting, Connected }

public static class GvrController
{
    internal static bool _conectado;
    internal static Quaternion _orientacion = Quaternion.identity;
    internal static Vector2 _posicionToque;

    /// <summary>
    /// Never Scanning, Connecting or Error here, unlike the real controller.
    /// </summary>
    public static GvrConnectionState State { get { return _conectado ? GvrConnectionState.Connected : GvrConnectionState.Disconnected; } }
    public static Quaternion Orientation { get { return _orientacion; } }
    public static bool ClickButton { get { return Input.GetButton("gvr:click"); } }
    public static bool ClickButtonDown { get { return Input.GetButtonDown("gvr:click"); } }
    public static bool ClickButtonUp { get { return Input.GetButtonUp("gvr:click"); } }
    public static bool TouchDown { get { return Input.GetButtonDown("gvr:touch"); } }
    public static bool TouchUp { get { return Input.GetButtonUp("gvr:touch"); } }
    // (0,0) is the touchpad's top left, (1,1) its bottom right.
    public static Vector2 TouchPos { get { return _posicionToque; } }
}
