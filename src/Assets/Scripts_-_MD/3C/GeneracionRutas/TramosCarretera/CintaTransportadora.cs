/*
 * Keeps a fixed-size ring of road blocks ahead of the player. Start builds a chain of
 * _numeroBloques blocks, each placed at the previous block's next point and linked route-wise, and
 * points the companion at the first block's route. Update acts when the player comes within 25
 * units of the oldest block's next point on the horizontal plane. It spawns a successor after the
 * newest block into the oldest slot, schedules the old block for delayed destruction and advances
 * the ring indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CintaTransportadora : MonoBehaviour {
	public Bloque[] _BloquesIniciales;
	public GameObject _player;
	public StatePatternCompi _compi;
	public int _numeroBloques;
	public float _velocidad;
	private Bloque[] _MisBloques;

	public int _indicePrimero;
	public int _indiceUltimo;

	private Transform _nextActual;

	public float _tiempoVida = 20f;
    public bool _crearAlInicio = true;
	// Use this for initialization
	void Start () {
        if (_crearAlInicio)
        {
            _MisBloques = new Bloque[_numeroBloques];
            // _indiceUltimo holds the newest block and _indicePrimero the oldest.
            _indiceUltimo = _numeroBloques - 1;
            int randIndex = Random.Range(0, _BloquesIniciales.Length);
            // The first block is placed at the world origin, not at the conveyor's position.
            Vector3 posicion = Vector3.zero;
            Quaternion rotacion = transform.rotation;

            Bloque bloque = Instantiate(_BloquesIniciales[randIndex], posicion, rotacion);
            bloque.transform.parent = transform;
            _MisBloques[0] = bloque;

            _nextActual = bloque._nextPoint;
            _compi._nextTarget = bloque.GetPrimeroRuta();
            for (int i = 1; i < _numeroBloques; i++)
            {
                Bloque bloqueAnterior = _MisBloques[i - 1];
                Transform posInst = bloqueAnterior._nextPoint;
                posicion = posInst.position;
                rotacion = posInst.rotation;

                bloque = Instantiate(bloqueAnterior.getBloqueSiguiente(), posicion, rotacion);
                bloque.transform.parent = transform;
                _MisBloques[i] = bloque;

                bloqueAnterior.SetNextRuta(bloque.GetPrimeroRuta());
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
		if(!_crearAlInicio) return;
		Vector2 posPlayer = new Vector2(_player.transform.position.x,_player.transform.position.z);
		// Only x and z are compared, so height differences are ignored.
		Vector2 posNextActual = new Vector2(_nextActual.position.x,_nextActual.position.z);
		if(Vector2.Distance(posPlayer,posNextActual) < 25f){
			Bloque bloqueUltimo = _MisBloques[_indiceUltimo];
			Vector3 posicion;
			Quaternion rotacion;
			Transform posInst = bloqueUltimo._nextPoint;
			posicion = posInst.position;
			rotacion = posInst.rotation;

			Bloque bloqueInstance = Instantiate(_MisBloques[_indiceUltimo].getBloqueSiguiente(),posicion,rotacion);
			// Destruction happens _tiempoVida seconds later rather than immediately.
			StartCoroutine(DestroyConRetraso(_MisBloques[_indicePrimero].gameObject));
			_MisBloques[_indicePrimero] = bloqueInstance;
			bloqueInstance.transform.parent = transform;
			_indiceUltimo = _indicePrimero;
			// With 4 blocks, first 0 and last 3: the new block goes into slot 0, last becomes 0
			// and first becomes 1.
			_indicePrimero = (_indicePrimero+1)%_numeroBloques;
			_nextActual = _MisBloques[_indicePrimero]._nextPoint;
			bloqueUltimo.SetNextRuta(bloqueInstance.GetPrimeroRuta());
		}
	}
	
	
	IEnumerator DestroyConRetraso(GameObject basura){
		yield return new WaitForSeconds(_tiempoVida);
		Destroy(basura);
	}
}
