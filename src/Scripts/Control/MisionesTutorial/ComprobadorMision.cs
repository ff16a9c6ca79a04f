/*
 * Trigger checkpoint that sends any collider that enters it to Exito when _misionSuperada is set,
 * which it is by default, and to Fracaso otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

public class ComprobadorMision : MonoBehaviour {
    public bool _misionSuperada = true;

    void OnTriggerEnter(Collider other) {
        if (_misionSuperada) {
            Exito();
        } else {
            Fracaso();
        }
    }

    public void Fracaso() {

    }



    public void Exito() {

    }
}
