/*
 * Gate that opens when hit. Any damage fires the Animator "Abrir" trigger, disables the collider
 * so later hits pass through and plays the sound if an AudioSource exists.
 */
using UnityEngine;

public class CompuertaDisparable : MonoBehaviour, iDamageable {


    private Animator _anim;
    private AudioSource _audioSource;
	// Use this for initialization
    void Start()
    {
        _anim = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
	}

    public void RecibeDamage(float damage, Vector3 impactPoint){
        _anim.SetTrigger("Abrir");
        GetComponent<Collider>().enabled = false;
        if(_audioSource != null)
        {
            _audioSource.Play();
        }
    }

    public bool isApuntable()
    {
        // Always reports the gate as not aimable.
        return false;
    }
}
