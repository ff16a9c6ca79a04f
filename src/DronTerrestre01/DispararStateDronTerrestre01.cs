/*
 * Missile attack of the ground drone. While the drone is at least 20 units ahead of the player on
 * z, it spawns a pair of Misil objects from F3DPool, one per cannon, each time more than
 * _velocidadDisparo seconds pass. LateUpdateState turns the drone on its yaw axis only, to face
 * the player.
 */
using UnityEngine;

public class DispararStateDronTerrestre01 : IState
{

    DronTerrestre01 _enemy;

    Animator _anim;
    PlayerControl _player;

    Transform _canion1;
    Transform _canion2;

    GameObject _misil;
    
    /// <summary>
    /// Starts at 0 and is kept across entries, so the first pair comes only after the interval.
    /// </summary>
    float _tiempoEntreDisparos;
    float _velocidadDisparo = 0.5f;

    public DispararStateDronTerrestre01(DronTerrestre01 stp)
    {
        _enemy = stp;
        _anim = _enemy._animator;
        _player = _enemy._playerControl;

        _canion1 = _enemy._canion1;
        _canion2 = _enemy._canion2;
        _velocidadDisparo = _enemy._velocidadAtaque;
        _misil = _enemy._misil;
    }
    public void UpdateState()
    {
        // Returning here also stops the timer from counting.
        if (_enemy.transform.position.z - _player.transform.position.z < 20)
        {
            return;
        }
        if (_tiempoEntreDisparos > _velocidadDisparo)
        {
           
            // Missiles take the prefab's rotation, not the cannon's.
            Misil t = F3DPool.instance.Spawn(_misil.transform, _canion1.position, _misil.transform.rotation, null).GetComponent<Misil>();
            t._errorMinMaxEnX = new Vector3(-1, 0);
            t = F3DPool.instance.Spawn(_misil.transform, _canion2.position, _misil.transform.rotation, null).GetComponent<Misil>();
            t._errorMinMaxEnX = new Vector3(0, 1);
            _tiempoEntreDisparos = 0;
        }
        _tiempoEntreDisparos += Time.deltaTime;
    }

    public void LateUpdateState()
    {
        Vector3 rotAux = _enemy.transform.eulerAngles;
        _enemy.transform.LookAt(_player.transform.position);

        _enemy.transform.eulerAngles = new Vector3(rotAux.x,_enemy.transform.eulerAngles.y ,rotAux.z);
    }

    public void Entrada()
    {
        _anim.SetTrigger("Disparar");
    }

    public void Salida()
    {
    }
}
