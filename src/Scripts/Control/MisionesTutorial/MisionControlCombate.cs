/*
 * Starts by switching the player to combat mode only, without the base speed or Aro setup.
 */
using UnityEngine;

public class MisionControlCombate : Mision {
    public override void Iniciar() {
        _player.CambiarModo(PlayerControl.ControlMode.Combate);
    }
}
