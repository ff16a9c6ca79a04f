/*
 * Keeps this renderer visible exactly while either the failure or the success image is enabled.
 * This is checked every frame, and the renderer is written only when that state changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EsferaTutorial : MonoBehaviour {
    public Image Fracaso;
    public Image Exito;
    Renderer thisRender;

    void Start() {
        thisRender = GetComponent<Renderer>();
    }

    void Update() {
        if (Fracaso.enabled || Exito.enabled) {
            if (!thisRender.enabled) {
                thisRender.enabled = true;
            }
        } else {
            if (thisRender.enabled) {
                thisRender.enabled = false;
            }
        }
    }
}
