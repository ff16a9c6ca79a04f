// Stand-in for Unity's VR sample scripts (VRStandardAssets.Utils): a camera fade that takes the time
// asked (m_FadeDuration when none is given), IsFading true meanwhile. Nothing is drawn.
using System.Collections;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    public class VRCameraFade : MonoBehaviour
    {
        [SerializeField] float m_FadeDuration = 2f;
        public bool IsFading { get; private set; }

        public IEnumerator BeginFadeOut(bool fadeControl) { return Fundido(m_FadeDuration); }
        public IEnumerator BeginFadeOut(float duration, bool fadeControl) { return Fundido(duration); }
        public IEnumerator BeginFadeIn(float duration, bool fadeControl) { return Fundido(duration); }

        IEnumerator Fundido(float duracion)
        {
            IsFading = true;
            float transcurrido = 0;
            while (transcurrido < duracion)
            {
                transcurrido += Time.deltaTime;
                yield return null;
            }
            IsFading = false;
        }
    }
}
