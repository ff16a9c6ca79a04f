/*
 * Turns the suit model each frame to match the player's control mode. In NoControl and Combate it
 * copies the view's rotation. In Vuelo it faces PlayerControl._direccion and keeps the view's
 * roll, while PlayerControl itself moves the suit to the view position.
 */
using UnityEngine;

public class Traje : MonoBehaviour
{
    public PlayerControl _playerControl;
    public Transform _orientacionVision;

    // Update is called once per frame
    void Update()
    {
        switch (_playerControl.GetModo())
        {
            case PlayerControl.ControlMode.NoControl:
                UpdateModoNoControl();
                break;
            case PlayerControl.ControlMode.Vuelo:
                UpdateModoVuelo();
                break;
            case PlayerControl.ControlMode.Combate:
                UpdateModoCombate();
                break;
        }
    }

    void UpdateModoNoControl()
    {
        transform.eulerAngles = _orientacionVision.eulerAngles;
    }

    void UpdateModoVuelo()
    {
        // Setting forward fixes pitch and yaw first, then the next line replaces only the roll.
        transform.forward = _playerControl._direccion;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, _orientacionVision.eulerAngles.z);
    }

    void UpdateModoCombate()
    {
        transform.eulerAngles = _orientacionVision.eulerAngles;
    }
}
