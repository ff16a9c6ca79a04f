// Stand-in for Oculus' OVRInput (a device): reports the controllers the host says are connected
// (Engine.ConnectControllers); none by default.
using System;

public static class OVRInput
{
    [Flags]
    public enum Controller { None = 0, LTouch = 1, RTouch = 2, Touch = 3, Remote = 4, Gamepad = 16, Active = 1 << 31 }

    internal static Controller _conectados = Controller.None;

    public static Controller GetConnectedControllers() { return _conectados; }
}
