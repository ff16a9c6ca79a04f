using UnityEngine;
using System.Linq;  

public class Crosshair3D : MonoBehaviour
{

	public enum CrosshairMode { Dynamic, DynamicObjects, FixedDepth }
    public CrosshairMode mode;
    public int objectLayer = 8;
    public LayerMask _layerMask;
	public float offsetFromObjects = 0.1f;
    public float fixedDepth = 3f;

	public float _offsetDeRays = 2.0f;

    // The main camera
    public Camera cameraController;

    // important references / caching
    private Transform thisTransform;
    private Material crosshairMaterial;

	private Vector3 _escalaInicial;

	private Transform _target;
	public MiraApuntado _miraApuntado;

	[HideInInspector]
	public float _TiempoEnTarget;

	float _tiempoSinApuntar;

	public Transform GetTarget()
	{
		return _target;
	}

    void Awake()
    {
        // cache a reference to this transform
        thisTransform = transform;

		_escalaInicial = transform.localScale;

        // Without a camera the component disables itself, so LateUpdate never reads the missing
        // reference. The transform and start scale are already cached at this point.
        if (cameraController == null)
        {
            Debug.LogError("ERROR: missing camera controller object on " + name);
            enabled = false;
            return;
        }
            crosshairMaterial = GetComponent<Renderer>().material;
    }

    void OnDestroy()
    {
        // Renderer.material returns a per-object copy, so this object destroys it.
        if (crosshairMaterial != null)
        {
            Destroy(crosshairMaterial);
        }
    }

	void LateUpdate()
	{
        // perform appropriate crosshair position updates
        Vector3 origin = cameraController.transform.position;
        Vector3 direction = cameraController.transform.forward;

        // One slot per ray in DynamicObjects; Dynamic uses only slot 0.
        RaycastHit[] hit = new RaycastHit[4];

        switch (mode)
        {
		      
		case CrosshairMode.Dynamic:
                // cast a ray from the controller's origin forward
                Ray dynamicRay = new Ray(origin, direction);
                if (Physics.Raycast(dynamicRay, out hit[0]))
                {
                    // position the object just in front of where the ray hit,
                    // and face it towards the camera
                    thisTransform.position = hit[0].point + (-direction * offsetFromObjects);
                    thisTransform.forward = -direction;
                }
                break;

		case CrosshairMode.DynamicObjects:

			bool _hitPosible = false;

			// 1000 marks a ray with no hit. Every ray is capped at fixedDepth, so Min() returns
			// the nearest real hit whenever one exists.
			float[] _distanciasHit = new float[]{1000.0f,1000.0f,1000.0f,1000.0f};

			// Rays 1 to 3 fan out from the centre (up, down-right, down-left) by _offsetDeRays;
			// ray 4 is the centre. Ray normalizes its direction, so fixedDepth here only sets the
			// spread angle.
			Ray _ray1 = new Ray(origin, direction * fixedDepth + cameraController.transform.up * _offsetDeRays);
			Ray _ray2 = new Ray(origin, direction * fixedDepth + cameraController.transform.up * -_offsetDeRays + cameraController.transform.right * _offsetDeRays);
			Ray _ray3 = new Ray(origin, direction * fixedDepth + cameraController.transform.up * -_offsetDeRays + cameraController.transform.right * -_offsetDeRays);
			Ray _ray4 = new Ray(origin, direction * fixedDepth);

			Debug.DrawRay(origin, direction * fixedDepth + cameraController.transform.up * _offsetDeRays, Color.magenta);
			Debug.DrawRay(origin, direction * fixedDepth + cameraController.transform.up * -_offsetDeRays + cameraController.transform.right * _offsetDeRays, Color.magenta);
			Debug.DrawRay(origin, direction * fixedDepth + cameraController.transform.up * -_offsetDeRays + cameraController.transform.right * -_offsetDeRays, Color.magenta);
			Debug.DrawRay(origin, direction * fixedDepth, Color.magenta);

			// cast a ray from the controller's origin forward
			if (Physics.Raycast(_ray1, out hit[0], fixedDepth, _layerMask))
				{
					_hitPosible = true;
					_distanciasHit[0] = hit[0].distance;
				}

			// cast a ray from the controller's origin forward
			if (Physics.Raycast(_ray2, out hit[1], fixedDepth, _layerMask))
				{
					_hitPosible = true;
					_distanciasHit[1] = hit[1].distance;
				}

			// cast a ray from the controller's origin forward
			if (Physics.Raycast(_ray3, out hit[2], fixedDepth, _layerMask))
				{
					_hitPosible = true;
					_distanciasHit[2] = hit[2].distance;
				}

			// cast a ray from the controller's origin forward
			if (Physics.Raycast(_ray4, out hit[3], fixedDepth, _layerMask))
				{
					// Only the centre ray can lock a target; the side rays only pull the crosshair
					// closer.
					_hitPosible = true;
					_distanciasHit[3] = hit[3].distance;

					// Vemos si el target es apuntable
					Apuntable _apuntableAux = hit[3].collider.GetComponentInParent<Apuntable>();

					if (_apuntableAux != null)
					{

						_apuntableAux = hit[3].collider.GetComponentInParent<Apuntable>();

						if (_apuntableAux != null)
						{
							// Si lo es y no es null, me guardo su posición
							if (_apuntableAux._apuntable)
							{

								// A new transform restarts the lock timer.
								if(_target != hit[3].transform)
								{
									CambioTarget();
								}

								_target = hit[3].transform;
								
								Apuntando();
							}
							else
							{
								ComprobarFinDeApuntado();
							}

						}
						else
						{
							ComprobarFinDeApuntado();
						}

					}
					else
					{
						ComprobarFinDeApuntado();
					}
				}

			if(_hitPosible)
				{
				// position the object just in front of where the ray hit,
				// and face it towards the camera

				float _distanciaMin = _distanciasHit.Min();

				// Placed along the centre direction at the nearest hit distance, even when a side
				// ray made that hit. Scale shrinks with distance: a hit at 1.5 with fixedDepth 3
				// halves _escalaInicial.
				thisTransform.position = origin + direction * _distanciaMin + (-direction * offsetFromObjects);
				thisTransform.forward = direction;

				//Calculo el ratio entre la distancia y la escala

				transform.localScale = _escalaInicial * (_distanciaMin / fixedDepth);

				}
			else
			{

				// position the object the fixed depth away from the camera,
				// and face it towards the camera
				thisTransform.position = origin + direction * fixedDepth;
				thisTransform.forward = direction;

				transform.localScale = _escalaInicial;

				// Vemos si hemos dejado de apuntar a un objeto
				ComprobarFinDeApuntado();

			}
            break;

        case CrosshairMode.FixedDepth:
                // position the object the fixed depth away from the camera,
                // and face it towards the camera
                thisTransform.position = origin + direction * fixedDepth;
                thisTransform.forward = -direction;
                break;
		}
	}

	/// <summary>
	/// Runs on frames when the centre ray is not on a lockable target. A partial lock is dropped
	/// after more than 0.1 s without aim. A complete lock (0.5) is dropped only once the target is
	/// farther than fixedDepth from the player.
	/// </summary>
	void ComprobarFinDeApuntado()
	{

		// Si no estaba apuntando a nada, pues eso que salgo y me ahorro lo siguiente
		if(_target == null)
		{
			CambioTarget();
			return;
		}
			


		_tiempoSinApuntar += Time.deltaTime;
		
		if(_tiempoSinApuntar > 0.1f)
		{
			if(_TiempoEnTarget != 0.0f && _TiempoEnTarget != 0.5f)
			{
				CambioTarget();
			}

		}

		// The exact comparison holds because Apuntando clamps the timer to exactly 0.5f.
		if(_TiempoEnTarget == 0.5f)
		{
			if(Vector3.Distance(ManagerReferencias.instance._playerControl.transform.position, _target.position) > fixedDepth)
			{
				CambioTarget();

			}

		}

	}

	/// <summary>
	/// Resets lock progress and hides the marker: transparent tint, parked at (1000,1000,1000),
	/// scale 10. _target itself is kept.
	/// </summary>
	void CambioTarget()
	{

		_TiempoEnTarget = 0.0f;

		if(_miraApuntado != null)
		{

			_miraApuntado._miraApuntadoMat.SetColor("_Tint", new Color(1.0f, 1.0f, 0.0f, 0.0f));
			_miraApuntado.transform.position = Vector3.one * 1000;
			_miraApuntado.transform.localScale = Vector3.one * 10;

		}

	}

	/// <summary>
	/// Lock time grows to 0.5 s. Meanwhile the marker fades in and shrinks from 10 to a floor of 6:
	/// at 0.1 s the scale is (1-0.2)*10 = 8; from 0.2 s on it is 6.
	/// </summary>
	void Apuntando()
	{

		_tiempoSinApuntar = 0.0f;
		_TiempoEnTarget = Mathf.Min(_TiempoEnTarget + Time.deltaTime, 0.5f);

		if(_miraApuntado)
		{

			_miraApuntado._target = _target;

			_miraApuntado._miraApuntadoMat.SetColor("_Tint", 
				Color.Lerp(new Color(1.0f, 1.0f, 0.0f, 0.0f), new Color(1.0f, 1.0f, 0.0f, 1.0f), _TiempoEnTarget / 0.5f));

			_miraApuntado.transform.localScale = Vector3.one * Mathf.Max(((1-(_TiempoEnTarget / 0.5f)) * 10), 6);

			// Red marks a complete lock, which Disparador requires before firing a missile.
			if(_TiempoEnTarget == 0.5f)
			{
				_miraApuntado._miraApuntadoMat.SetColor("_Tint", Color.red);
			}

		}


	}

}
