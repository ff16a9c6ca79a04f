/*
 * Ring of road blocks that can contain fork blocks. StartManual places the first block at the
 * conveyor's transform, and CrearBloquesIniciales fills the chain after it, stopping at the first
 * fork and setting _bifurcando. While not forking, UpdateNormal recycles blocks once the player's
 * z passes the oldest block's next point. While forking, UpdateBifurcando waits for the player to
 * near one of the fork's branch points, then adopts that branch. It moves the fork to slot 0,
 * redirects the companion and rebuilds the chain after the fork.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CintaTransportadoraBifurcacion : MonoBehaviour {
	public BloquePadre[] _BloquesIniciales;
	public GameObject _player;
	public StatePatternCompi _compi;
	public int _numeroBloques;
	public float _velocidad;
	public bool _bifurcando;

	public BloquePadre[] _MisBloques;

	float _distancia;

	public int _indicePrimero;
	public int _indiceUltimo;
	int _ultimCocienteDistancia;

	private Transform _nextActual;

	private bool _iniciado = false;

	public float _tiempoVida = 20f;

    public bool _crearAlInicio = true;
	// Use this for initialization
	void Start () {
		if(_crearAlInicio){
			StartManual();
        }
	}

	public void StartManual(){
		_iniciado = true;
		_MisBloques = new BloquePadre[_numeroBloques];
		_indiceUltimo = _numeroBloques - 1;
		int randIndex = Random.Range(0, _BloquesIniciales.Length);
		Vector3 posicion = transform.position;
		Quaternion rotacion = transform.rotation;
		
		// The cast throws InvalidCastException if the chosen initial block is not a BloqueSimple.
		BloqueSimple bloque = (BloqueSimple)Instantiate(_BloquesIniciales[randIndex], posicion, rotacion);
		bloque.transform.parent = transform;
		_MisBloques[0] = bloque;



		_nextActual = bloque._nextPoint;
		_compi._nextTarget = bloque.GetPrimeroRuta();

		CrearBloquesIniciales();
	}

	public void DetenerCreacion(){
		_iniciado = false;
		// Children are destroyed after one second, and clearing _iniciado stops Update from
		// spawning more.
		for (int i = 0; i < transform.childCount; i++) {
			Destroy(transform.GetChild(i).gameObject,1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(_iniciado){
			if(!_bifurcando){
				UpdateNormal();
			}else{
				UpdateBifurcando();
			}
		}
	}

	void UpdateNormal(){
		Vector2 posPlayer = new Vector2(_player.transform.position.x,_player.transform.position.z);
		Vector2 posNextActual = new Vector2(_nextActual.position.x,_nextActual.position.z);

		// Vector2.y holds world z here, so this only compares progress along z and assumes the
		// road advances toward +z.
		if( posPlayer.y > posNextActual.y	){

				// The exact type check means subclasses of BloqueSimple are not recycled.
				if(_MisBloques[_indiceUltimo].GetType().Equals(typeof(BloqueSimple))){
					BloqueSimple bloqueUltimo = (BloqueSimple)_MisBloques[_indiceUltimo];
					Vector3 posicion;
					Quaternion rotacion;
					Transform posInst = bloqueUltimo._nextPoint;
					posicion = posInst.position;
					rotacion = posInst.rotation;
					
					BloquePadre bloqueInstance = Instantiate(bloqueUltimo.getBloqueSiguiente(),posicion,rotacion);
					StartCoroutine(DestroyConRetraso(_MisBloques[_indicePrimero].gameObject));
					_MisBloques[_indicePrimero] = bloqueInstance;
					bloqueInstance.transform.parent = transform;
					bloqueUltimo.SetNextRuta(bloqueInstance.GetPrimeroRuta());
					_indiceUltimo = _indicePrimero;
					_indicePrimero = (_indicePrimero+1)%_numeroBloques;
					_nextActual = _MisBloques[_indicePrimero]._nextPoint;
				}

				// Once the newest block is a fork, recycling stops until a branch is taken.
				if(_MisBloques[_indiceUltimo].GetType().Equals(typeof(BloqueBifurcacion))){
					_bifurcando = true;
				}
		}


	}

	void UpdateBifurcando(){
		Vector2 posPlayer = new Vector2(_player.transform.position.x,_player.transform.position.z);
		BloqueBifurcacion bloqueUltimo = (BloqueBifurcacion)_MisBloques[_indiceUltimo];
		for (int i = 0; i < bloqueUltimo._bifurcacionPoints.Length; i++) {
			Vector2 posBifurcacion = new Vector2(bloqueUltimo._bifurcacionPoints[i].position.x,bloqueUltimo._bifurcacionPoints[i].position.z);
			if(Vector2.Distance(posPlayer,posBifurcacion) < 25f){
				_bifurcando = false;
				Transform nextPoint = bloqueUltimo._nextPoints[i];
				bloqueUltimo._nextPoint  = nextPoint;

				// Swapping the fork into slot 0 makes CrearBloquesIniciales build from it. The
				// block that was in slot 0 moves to the fork's old slot and is scheduled for
				// destruction if the rebuild replaces it.
				_MisBloques[_indiceUltimo] = _MisBloques[0];
				_MisBloques[0] = bloqueUltimo;
				_nextActual = bloqueUltimo._nextPoint;

				// SeleccionarRutaCompi also sets the fork's last route to the branch end, so the
				// next block's SetNextRuta attaches there.
				_compi._nextTarget = bloqueUltimo.SeleccionarRutaCompi(i);
				_compi.transform.LookAt(_compi._nextTarget.transform.position);
				_compi.CambiaEstado(_compi._vuelaState);
				CrearBloquesIniciales();				
				break;
			}
		}
	}



	void CrearBloquesIniciales(){
		// These starting values are replaced on every iteration.
		Vector3 posicion = Vector3.zero;
		Quaternion rotacion = transform.rotation;
		_indiceUltimo = _numeroBloques - 1;
		for (int i = 1; i < _numeroBloques; i++)
		{
			BloquePadre bloqueAnterior = _MisBloques[i - 1];
			Transform posInst = bloqueAnterior._nextPoint;
			posicion = posInst.position;
			rotacion = posInst.rotation;
			
			BloquePadre bloque = Instantiate(bloqueAnterior.getBloqueSiguiente(), posicion, rotacion);
			bloque.transform.parent = transform;
			// A slot that still holds an older block has that block scheduled for delayed
			// destruction before being overwritten.
			if(_MisBloques[i] != null){
				StartCoroutine(DestroyConRetraso(_MisBloques[i].gameObject));
			}
			_MisBloques[i] = bloque;
			
			bloqueAnterior.SetNextRuta(bloque.GetPrimeroRuta());

			if(bloque.GetType().Equals(typeof(BloqueBifurcacion))){
				_bifurcando = true;
				// The ring ends at the fork; slots after i keep whatever they held before.
				_indiceUltimo = i;
				break;
			}
		}
		
		// The oldest block is reset to slot 0, which holds the chain's start.
		_indicePrimero = 0;

	}

	
	
	IEnumerator DestroyConRetraso(GameObject basura){
		yield return new WaitForSeconds(_tiempoVida);
		Destroy(basura);
	}
}
