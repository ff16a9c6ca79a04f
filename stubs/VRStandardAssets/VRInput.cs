// Stand-in for Unity's VR sample scripts (VRStandardAssets.Utils): VRInput reads "Fire1" / the mouse's
// button 0 and the pointer's movement between down and up, each frame, and raises its events.
using System;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    /// <summary>
    /// A swipe here is any pointer movement of at least m_SwipeWidth on either axis, with the
    /// larger axis picking the direction. Unity's sample instead normalises the movement and uses
    /// m_SwipeWidth as a tolerance across the swipe's direction.
    /// </summary>
    public class VRInput : MonoBehaviour
    {
        public enum SwipeDirection { NONE, UP, DOWN, LEFT, RIGHT }

        public event Action<SwipeDirection> OnSwipe;
        public event Action OnClick;
        public event Action OnDoubleClick;
        public event Action OnUp;
        public event Action OnDown;

        [SerializeField] float m_DoubleClickTime = 0.3f;
        [SerializeField] float m_SwipeWidth = 0.3f;   // pointer movement, in screen units, that makes a swipe
        Vector3 _posicionAbajo;
        float _ultimoClick = float.NegativeInfinity;

        void Update()
        {
            if (Input.GetButtonDown("Fire1") || Input.GetMouseButtonDown(0))
            {
                _posicionAbajo = Input.mousePosition;
                if (OnDown != null) OnDown();
            }
            if (Input.GetButtonUp("Fire1") || Input.GetMouseButtonUp(0))
            {
                SwipeDirection swipe = DetectarSwipe(Input.mousePosition - _posicionAbajo);
                if (swipe != SwipeDirection.NONE && OnSwipe != null) OnSwipe(swipe);
                if (OnUp != null) OnUp();
                if (Time.time - _ultimoClick < m_DoubleClickTime)
                {
                    if (OnDoubleClick != null) OnDoubleClick();
                    _ultimoClick = float.NegativeInfinity;
                }
                else
                {
                    if (OnClick != null) OnClick();
                    _ultimoClick = Time.time;
                }
            }
        }

        SwipeDirection DetectarSwipe(Vector3 movimiento)
        {
            if (Mathf.Abs(movimiento.x) < m_SwipeWidth && Mathf.Abs(movimiento.y) < m_SwipeWidth) return SwipeDirection.NONE;
            if (Mathf.Abs(movimiento.x) > Mathf.Abs(movimiento.y)) return movimiento.x > 0 ? SwipeDirection.RIGHT : SwipeDirection.LEFT;
            return movimiento.y > 0 ? SwipeDirection.UP : SwipeDirection.DOWN;
        }
    }
}
