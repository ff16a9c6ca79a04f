/*
 * Energy pickup. On touching the player layer it hides itself, disables its collider, grants
 * energy and a coin, and spawns an effect attached to the player. Touching the magnet layer
 * instead starts a coroutine that pulls it toward the player with rising speed.
 */
using System.Collections;
using UnityEngine;

public class Energizador : MonoBehaviour
{
    public GameObject _FX;
    PlayerControl _player;
    Renderer _renderer;

    public float _cantidadEnergia = 10;
    private float _velocidadMS = 10;
    private float _aceleracion = 30;

    void Start()
    {
        _player = ManagerReferencias.instance._playerControl;
        _renderer = GetComponent<Renderer>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            _renderer.enabled = false;
            // Disabling the collider keeps a second trigger contact from granting the reward
            // again.
            GetComponent<Collider>().enabled = false;
            _player.SumarEnergia(_cantidadEnergia);
            _player.SumarMoneda();
            GameObject oFx = Instantiate(_FX, transform.position, _FX.transform.rotation);
            oFx.transform.parent = _player.transform;
        }
        else if (other.gameObject.layer == LayerMask.NameToLayer("Magnetismo"))
        {
            StartCoroutine(SiendoAtraido());
        }
    }

    IEnumerator SiendoAtraido()
    {
        // The pull lasts while the pickup is not behind the player on z. Speed grows by 30 units/s
        // each second, from 10 to about 40 after one second.
        while(transform.position.z >= _player.transform.position.z)
        {
            transform.position = Vector3.MoveTowards(transform.position, _player.transform.position, _velocidadMS * Time.deltaTime);
            _velocidadMS += _aceleracion * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Only the magnet path destroys the object; a direct pickup leaves it hidden.
        Destroy(gameObject,1f);
    }
}
