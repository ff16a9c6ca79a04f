/*
 * Casts rays up, left and right from an offset point. For each ray that hits the layer mask within
 * _distancia, the matching wall renderer is moved to the hit point and shown; otherwise it is
 * hidden.
 */
using UnityEngine;

public class ParedInvisible : MonoBehaviour {

	public Renderer[] _paredes;
	public Vector3 _origenRayoOffset;
	public LayerMask _layerMask;

	public float _distancia = 6.0f;
	public float _velocidadOffsetTextura = 1.0f;

	CharacterController _controller;
	Material _material;

	// Use this for initialization
	void Start () {
	
		_controller = GetComponentInParent<CharacterController>();

		// The first wall's shared material is the basis for every wall's texture offset and
		// carries the fade value.
		_material = _paredes[0].sharedMaterial;

	}
	
	// Update is called once per frame
	void Update () {
	
		// cast a ray from the controller's origin forward


		LanzarRayo(Vector3.up, _paredes[0]);
		LanzarRayo(Vector3.left, _paredes[1]);
		LanzarRayo(Vector3.right, _paredes[2]);
	}

	void LanzarRayo(Vector3 direccion, Renderer pared)
	{

		Ray _ray = new Ray(transform.position + _origenRayoOffset, direccion);
		RaycastHit _hit;

		if (Physics.Raycast(_ray, out _hit, _distancia, _layerMask))
		{
			pared.transform.position = _hit.point;

			pared.enabled = true;

			// Logitud mapa textura

			Material _materialAux = pared.sharedMaterial;

			// The texture scrolls with the controller's z and y velocity, starting from the first
			// wall's current offset.
			Vector2 _offset = new Vector2(_material.mainTextureOffset.x + _controller.velocity.z *  _velocidadOffsetTextura,
				_material.mainTextureOffset.y - _controller.velocity.y * _velocidadOffsetTextura);

			_materialAux.mainTextureOffset = _offset;

			// Nearer hits are more opaque; with _distancia 6, a hit at 0.3 gives 1 and one at 3.3
			// gives 0.5.
			_material.SetFloat("_Transparencia", 1.0f - ((_hit.distance -0.3f) / _distancia));

		}
		else
		{

			pared.enabled = false;

		}

	}
}
