/*
 * Shootable target. When damaged it hides its renderer and collider, spawns an optional explosion
 * and sends "DianaDestruida" to its parent Mision. Reiniciar makes it visible again at the
 * position saved in Start.
 */
using UnityEngine;

public class Diana : MonoBehaviour, iDamageable {
    public GameObject _explosion;
    public float _efectoOffsetDePosicion = 1;
    [HideInInspector]
    public Renderer _modeloDiana;
    Mision _mision;
    Vector3 _posInicial;

    void Start() {
        _posInicial = transform.position;
        _mision = GetComponentInParent<Mision>();
        _modeloDiana = GetComponent<Renderer>();
    }
    public void Reiniciar() {
        _modeloDiana.enabled = true;
        GetComponent<Collider>().enabled = true;
        transform.position = _posInicial;
    }

    public void RecibeDamage(float damage, Vector3 impactPoint) {
        Debug.Log("Diana herida! " + gameObject.name);
        _modeloDiana.enabled = false;
        GetComponent<Collider>().enabled = false;
        if (_explosion != null) {
            // The effect is placed _efectoOffsetDePosicion units along world +z from the target
            // and keeps the prefab's own rotation.
            Instantiate(_explosion, transform.position + Vector3.forward * _efectoOffsetDePosicion, _explosion.transform.rotation);
        }
        _mision.SendMessage("DianaDestruida");
    }
}
