// Stand-in for Unity's VR sample scripts (VRStandardAssets.Utils): the reticle sits at the pointer's
// hit, or at its default distance in front of the camera.
using UnityEngine;

namespace VRStandardAssets.Utils
{
    public class Reticle : MonoBehaviour
    {
        [SerializeField] Transform m_Camera;
        [SerializeField] float m_DefaultDistance = 5f;

        public void SetPosition(RaycastHit hit) { transform.position = hit.point; }
        public void SetPosition() { transform.position = m_Camera.position + m_Camera.forward * m_DefaultDistance; }
    }
}
