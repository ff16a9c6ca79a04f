// Stand-in for Unity's VR sample scripts (VRStandardAssets.Utils): an item the pointer can be over and
// click. This project's own _disabledEvents silences it.
using System;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    public class VRInteractiveItem : MonoBehaviour
    {
        public event Action OnOver;
        public event Action OnOut;
        public event Action OnClick;
        public event Action OnDoubleClick;
        public event Action OnUp;
        public event Action OnDown;

        public bool _disabledEvents;
        public bool IsOver { get; private set; }

        public void Over() { IsOver = true; Lanzar(OnOver); }
        public void Out() { IsOver = false; Lanzar(OnOut); }
        public void Click() { Lanzar(OnClick); }
        public void DoubleClick() { Lanzar(OnDoubleClick); }
        public void Up() { Lanzar(OnUp); }
        public void Down() { Lanzar(OnDown); }

        void Lanzar(Action evento)
        {
            if (!_disabledEvents && evento != null) evento();
        }
    }
}
