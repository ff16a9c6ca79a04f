/*
 * Shared base for a drone's combat states. Subclasses fill the protected fields from their drone
 * in their constructors. InstanciaDisparo spawns one bullet from whichever cannon the flag selects
 * and aims it near the player.
 */
using UnityEngine;

public abstract class CombatirDronEntrenamiento : IState
{
    protected DronEntrenamiento01 _dron;
    protected PlayerControl _jugador;
    protected Animator _animador;

    protected float _distanciaCombate;
    protected float _tiempoEntreDisparos;
    protected float _cadencia;

    protected Bala _bala;

    protected Transform _canionRight;
    protected Transform _canionLeft;

    protected bool _disparandoCanionDerecho = true;

    public void InstanciaDisparo()
    {
        Bala balaInstance = null;
        if (_disparandoCanionDerecho)
        {
            balaInstance = GameObject.Instantiate(_bala, _canionRight.position, _canionRight.rotation);
        }
        else
        {
            balaInstance = GameObject.Instantiate(_bala, _canionLeft.position, _canionLeft.rotation);
        }
        // Slows the bullet by the player's current CharacterController speed, so a faster player
        // meets slower bullets.
        balaInstance._velocidadMS -= _jugador.GetComponent<CharacterController>().velocity.magnitude;
        // The integer overload of Random.Range excludes its max, so the aim point is offset by
        // -2..1 on x and y and by 0..9 on z.
        balaInstance.transform.LookAt(_jugador.transform.position + new Vector3(Random.Range(-2, 2), Random.Range(-2, 2), Random.Range(0, 10)));
    }

    public abstract void UpdateState();
    public abstract void LateUpdateState();
    public abstract void Entrada();
    public abstract void Salida();

}
