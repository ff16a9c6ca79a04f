using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace VRStandardAssets.Utils
{
    // This class should be added to any gameobject in the scene
    // that should react to input based on the user's gaze.
    // It contains events that can be subscribed to by classes that
    // need to know about input specifics to this gameobject.
    public class ControlMenu : MonoBehaviour
    {
        public GameObject controllerPivot;
        private Renderer controllerCursorRenderer;


        [SerializeField] private LayerMask m_ExclusionLayers;           // Layers to exclude from the raycast.
        [SerializeField] private Reticle m_Reticle;                     // The reticle, if applicable.
        [SerializeField] private VRInput m_VrInput;                     // The abstraction for Daydream and Cardboard inputs.
        [SerializeField] private bool m_ShowDebugRay;                   // Optionally show the debug ray.
        [SerializeField] private float m_DebugRayLength = 5f;           // Debug ray length.
        [SerializeField] private float m_DebugRayDuration = 1f;         // How long the Debug ray will remain visible.
        [SerializeField] private float m_RayLength = 500f;              // How far into the scene the ray is cast.


        // Utilities for other classes to get information about what the
        // player is looking at.
        public event Action<RaycastHit> OnRaycasthit;                   // This event is called every frame that the user's gaze is over a collider.
        private VRInteractiveItem m_CurrentInteractible;                //The current interactive item
        private VRInteractiveItem m_LastInteractible;                   //The last interactive item
        public VRInteractiveItem CurrentInteractible
        {
            get { return m_CurrentInteractible; }
        }


        /// <summary>
        /// m_VrInput must be assigned before the menu is enabled. Each handler added here is
        /// removed in OnDisable, so a disabled menu ignores input.
        /// </summary>
        private void OnEnable()
        {
            m_VrInput.OnClick += HandleClick;
            m_VrInput.OnDoubleClick += HandleDoubleClick;
            m_VrInput.OnUp += HandleUp;
            m_VrInput.OnDown += HandleDown;
        }


        private void OnDisable()
        {
            m_VrInput.OnClick -= HandleClick;
            m_VrInput.OnDoubleClick -= HandleDoubleClick;
            m_VrInput.OnUp -= HandleUp;
            m_VrInput.OnDown -= HandleDown;
        }


        private void Start()
        {
		    
        }


        private void Update()
        {
            UpdatePointer();
        }
        private void UpdatePointer()
        {
            // Without a connected controller the pointer is hidden, and nothing is cast or changed
            // this frame.
            if (GvrController.State != GvrConnectionState.Connected)
            {
                controllerPivot.SetActive(false);
                return;
            }
            controllerPivot.SetActive(true);
            // Orient the indicator to match the controller's orientation.
            controllerPivot.transform.rotation = GvrController.Orientation;


            RaycastHit hit;
            // The ray starts at the world origin, not at the pivot, and skips the layers in
            // m_ExclusionLayers.
            Vector3 dir = GvrController.Orientation * Vector3.forward; //Adding controller orientation vector to the pointer
                                                                       // Check to see if the ray hits anything.
            if (Physics.Raycast(Vector3.zero, dir, out hit, m_RayLength, ~m_ExclusionLayers)) 
            {
                // Get the interactible gameObject (graph button)
                VRInteractiveItem interactible = hit.collider.GetComponent<VRInteractiveItem>();
                
                // Set current interactibles       
                m_CurrentInteractible = interactible;              

                // If we hit an interactive item and it's not the same.
                if (interactible && interactible != m_LastInteractible) 
                {
                    // Over goes to the new item before Out goes to the old one.
                    interactible.Over();

                }                

                // A hit on a collider with no VRInteractiveItem also counts as a change. The old
                // item then gets Out, and the current item becomes null, so clicks reach nothing.
                if (interactible != m_LastInteractible)
                {
                    // DESACTIVA LOS COLORES DEL OTRO BOTON
                    DeactiveLastInteractible();
                }

                // Reassigned after DeactiveLastInteractible has cleared it.
                m_LastInteractible = interactible;

                // Something was hit, set at the hit position.
                if (m_Reticle)
                {
                    m_Reticle.SetPosition(hit);
                }

                // Raised for every hit, interactive or not.
                if (OnRaycasthit != null)
                {
                    OnRaycasthit(hit);
                }

            }
            else
            {
                DeactiveLastInteractible();
                // Clicks made while looking at nothing are dropped.
                m_CurrentInteractible = null;

                // Nothing was hit, set the reticle at the default position.
                if (m_Reticle) 
                {
                    m_Reticle.SetPosition();
                }
            }
        }
		
		private void DeactiveLastInteractible()
        {
			// Does nothing when no item is hovered, so repeated misses send Out only once.
			if(m_LastInteractible ==  null) return; 
				
            m_LastInteractible.Out();
            m_LastInteractible = null;
        }


        private void HandleUp()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.Up();
            }
        }


        private void HandleDown()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.Down();
            }
        }

        private void HandleClick()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.Click();
            }

        }

        private void HandleDoubleClick()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.DoubleClick();
            }
        }

    }
}
