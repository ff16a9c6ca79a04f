using UnityEngine;

// Vuela y hace daño como una Bala, apuntando al jugador al salir
public class Misil : Bala
{
    // x = minimo, y = maximo del error lateral al apuntar
    [HideInInspector]
    public Vector3 _errorMinMaxEnX;

    void Start()
    {
        _velocidadMS = _velocidadKMH * 0.278f;
        PlayerControl player = ManagerReferencias.instance._playerControl;
        transform.LookAt(player.transform.position + Vector3.right * Random.Range(_errorMinMaxEnX.x, _errorMinMaxEnX.y));
    }
}
