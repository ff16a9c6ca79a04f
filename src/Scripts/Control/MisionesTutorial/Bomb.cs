/*
 * Fails the enclosing mission as soon as any collider enters this object's trigger. The Mision is
 * looked up among the parents once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets;
using VRStandardAssets.Utils;

public class Bomb : MonoBehaviour {
    Mision _misionFracasa;

    void Start() {
        _misionFracasa = GetComponentInParent<Mision>();
    }
    void Update() {

    }

    void OnTriggerEnter(Collider other) {
        _misionFracasa.Fracaso();
    }
}
