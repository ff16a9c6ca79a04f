/*
 * Turns Daydream touchpad gestures into swipe events. The touch position is stored on touch down,
 * and on touch up the displacement is classified and sent to OnSwipe subscribers unless it is
 * NONE.
 */
using System;
using UnityEngine;

public class DaydreamInput : MonoBehaviour
{
    public enum Direction { NONE, UP, DOWN, LEFT, RIGHT }

    public event Action<Direction> OnSwipe;

    // Recorrido minimo en el touchpad (de 0 a 1) para contar como swipe
    public float _distanciaSwipe = 0.3f;
    private Vector2 _inicioToque;

    void Update()
    {
        if (GvrController.TouchDown)
        {
            _inicioToque = GvrController.TouchPos;
        }
        if (GvrController.TouchUp)
        {
            Direction direccion = DetectarSwipe(GvrController.TouchPos - _inicioToque);
            if (direccion != Direction.NONE && OnSwipe != null)
            {
                OnSwipe(direccion);
            }
        }
    }

    // El touchpad tiene (0,0) arriba a la izquierda
    Direction DetectarSwipe(Vector2 recorrido)
    {
        // When both axes move less than the threshold, the gesture counts as a tap and not a
        // swipe.
        if (Mathf.Abs(recorrido.x) < _distanciaSwipe && Mathf.Abs(recorrido.y) < _distanciaSwipe)
        {
            return Direction.NONE;
        }
        // The axis with the larger movement decides the direction, and a tie goes to the vertical
        // axis.
        if (Mathf.Abs(recorrido.x) > Mathf.Abs(recorrido.y))
        {
            return recorrido.x > 0 ? Direction.RIGHT : Direction.LEFT;
        }
        // Because y grows downward, a negative y is an upward swipe, so (0.1, -0.5) gives UP.
        return recorrido.y < 0 ? Direction.UP : Direction.DOWN;
    }
}
