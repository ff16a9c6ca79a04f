/*
 * Gate that, on Cerrar, fires the Animator trigger of that name and plays its attached sound.
 * Mision.Exito calls it for its rear gate.
 */
using UnityEngine;

public class CompuertaTuto : MonoBehaviour {
    Animator _anim;
    AudioSource _audioClose;

    void Start() {
        _anim = GetComponent<Animator>();
        _audioClose = GetComponent<AudioSource>();
    }

    public void Cerrar() {
        _anim.SetTrigger("Cerrar");
        _audioClose.Play();
    }
}
