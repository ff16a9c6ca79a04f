using UnityEngine;

public class Misil : MonoBehaviour
{
    public float _velocidadKMH;
    public GameObject _explosion;
    public LayerMask _layerMask;
    public float _damage = 10;
    public float _RayCastMultiplier = 2;
    // x = minimo, y = maximo del error lateral al apuntar
    [HideInInspector]
    public Vector3 _errorMinMaxEnX;
    float _velocidadMS;

    void Start()
    {
        _velocidadMS = _velocidadKMH * 0.278f;
        PlayerControl player = ManagerReferencias.instance._playerControl;
        transform.LookAt(player.transform.position + Vector3.right * Random.Range(_errorMinMaxEnX.x, _errorMinMaxEnX.y));
    }

    void Update()
    {
        Vector3 desplazamiento = transform.forward * Time.deltaTime * _velocidadMS;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, desplazamiento.magnitude * _RayCastMultiplier, _layerMask))
        {
            iDamageable damageScript = hit.collider.GetComponentInParent<iDamageable>();
            if (damageScript != null)
            {
                damageScript.RecibeDamage(_damage, hit.point);
            }
            Instantiate(_explosion, hit.point, _explosion.transform.rotation);
            Destroy(gameObject);
            return;
        }
        transform.Translate(desplazamiento, Space.World);
    }
}
