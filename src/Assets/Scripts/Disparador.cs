/*
 * Fires the player's weapons. Holding the primary input spawns bullets aimed at _target at a
 * limited rate. A secondary input launches a missile, but only once the crosshair has fully locked
 * onto a target. Input can come from the keyboard, a gamepad, the mouse, the Gvr controller, or
 * swipes from two touch sources; a swipe sets a flag that lasts one frame. Outside the tutorial,
 * Start loads damage and the bullet prefab from the equipped armour. LateUpdate handles primary
 * fire, then secondary fire, then clears the flag.
 */
using UnityEngine;
using System.Collections;
using VRStandardAssets.Utils;

public class Disparador : MonoBehaviour {

	public Bala _bala;

	public MisilDePlayer _misil;

	public Transform _canion;
	public Transform _canionSecundario;

	public Transform _target;

	float _tiempoEntreDisparosPrimario;
	float _tiempoEntreDisparosSecundario;

	public float _velocidadAtaquePrimario = 1.0f;
	public float _velocidadAtaqueSecundario = 4.0f;

	bool _dispararSecundario;

	CharacterController _controller;
	Animator _animatorManos;
	Crosshair3D _mira;

	VRInput _vrInput;
	DaydreamInput _daydreamInput;

	float _danioDeArmadura;

	void Awake()
	{

		_vrInput = ManagerReferencias.instance._vrInput;
		_daydreamInput = ManagerReferencias.instance._daydreamInput;
		
	}
	
	void OnEnable()
	{
		// Relies on Awake having cached both input sources; OnDisable removes the same handlers,
		// so a disabled shooter stops receiving swipes.
		_vrInput.OnSwipe += LocalTouchEventCallback;
		_daydreamInput.OnSwipe += LocalTouchDaydreamEventCallback;
	}

	void OnDisable()
	{
		_vrInput.OnSwipe -= LocalTouchEventCallback;
		_daydreamInput.OnSwipe -= LocalTouchDaydreamEventCallback;
	}

	private void LocalTouchEventCallback(VRInput.SwipeDirection swipeDirection)
	{

		// Touch swipes only count while no gamepad is detected, and only a downward swipe requests
		// secondary fire.
		if(!SingletonEntreEscenas.Instance.GetComponent<ManagerGamepadChecker>()._hayGamepad)
		switch (swipeDirection)
		{
		case VRInput.SwipeDirection.NONE:
			break;
		case VRInput.SwipeDirection.UP:
			break;
		case VRInput.SwipeDirection.DOWN:
				_dispararSecundario = true;
			break;
		case VRInput.SwipeDirection.LEFT:
			break;
		case VRInput.SwipeDirection.RIGHT:
			break;
		}
	}

	private void LocalTouchDaydreamEventCallback(DaydreamInput.Direction swipeDaydream)
	{
		
			// Left or right Daydream swipes request secondary fire whether or not a gamepad is
			// present.
			switch (swipeDaydream)
			{
			case DaydreamInput.Direction.NONE:
				break;
			case DaydreamInput.Direction.UP:
				break;
			case DaydreamInput.Direction.DOWN:
				break;
			case DaydreamInput.Direction.LEFT:
				_dispararSecundario = true;
				break;
			case DaydreamInput.Direction.RIGHT:
				_dispararSecundario = true;
				break;
			}
	}

	IEnumerator Start()
	{

		_controller = GetComponent<CharacterController>();

		_mira = ManagerReferencias.instance._mira;

		// Default damage, kept in tutorial mode where armour data is not read.
		_danioDeArmadura = 10.0f;

		if(!ManagerReferencias.instance._playerControl._tutorial)
		{
		
			ManagerArmadura _managerArmadura = SingletonEntreEscenas.Instance.GetComponent<ManagerArmadura>();

			// Damage is looked up by the armour's weapon level, so that level must be a valid
			// index into _danioDeArma.
			Armadura _armadura = _managerArmadura._armaduras[_managerArmadura.GetIndiceEquipado()];

			_danioDeArmadura = _armadura._danioDeArma[_armadura.GetWeaponLvl()];

			_bala = _armadura._bala;
		}

		// The hands animator is only fetched after this 0.1 s delay.
		yield return new WaitForSeconds(0.1f);

		_animatorManos = ManagerReferencias.instance._animatorManos;


	}

	void LateUpdate()
	{

		UpdateDisparoPrimario();
		UpdateDisparoSecundario();

		// A swipe not used in this frame is dropped.
		_dispararSecundario = false;


	}

	void UpdateDisparoPrimario()
	{

		if(Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("RightShoulder") || Input.GetMouseButtonDown(0) || GvrController.ClickButtonDown)
		{

			_animatorManos.SetBool("DisparoDown", true);

		}

		// A shot needs strictly more than _velocidadAtaquePrimario seconds since the last one, so
		// the value acts as a cooldown in seconds.
		if(_tiempoEntreDisparosPrimario > _velocidadAtaquePrimario)
		{
		
			if(Input.GetKey(KeyCode.Space) || Input.GetButton("RightShoulder") || Input.GetMouseButton(0) || GvrController.ClickButton)
			{

				Bala _balaAux = Instantiate(_bala, _canion.position, _canion.rotation);

				// The player's current speed is added to the bullet's speed, e.g. base 20 while
				// moving at 5 gives 25.
				_balaAux._velocidadMS +=  _controller.velocity.magnitude;
				_balaAux.transform.LookAt(_target.position);
				_balaAux._damage = _danioDeArmadura;	// a la bala se le da por defecto el daño del arma sin mejora alguna (valor hardcodeado nada mas modificar)

				_canion.GetComponent<AudioSource>().PlayOneShot(_canion.GetComponent<AudioSource>().clip);

				_tiempoEntreDisparosPrimario = 0.0f;

			}

		}

		if(Input.GetKeyUp(KeyCode.Space)|| Input.GetButtonUp("RightShoulder") || Input.GetMouseButtonUp(0) || GvrController.ClickButtonUp)
		{

			_animatorManos.SetBool("DisparoDown", false);

		}

		_tiempoEntreDisparosPrimario += Time.deltaTime;

		// The clamp stops the timer from growing while idle; with a cooldown of 1 it stops at 2,
		// which leaves a shot ready.
		_tiempoEntreDisparosPrimario = Mathf.Min(_tiempoEntreDisparosPrimario, _velocidadAtaquePrimario + 1);


	}

	void UpdateDisparoSecundario()
	{

		if(_tiempoEntreDisparosSecundario > _velocidadAtaqueSecundario)
		{
			if(Input.GetKeyDown(KeyCode.LeftAlt)|| Input.GetButtonDown("LeftShoulder") || _dispararSecundario)
			{

				// 0.5 is the crosshair's capped lock time. Secondary input before full lock is
				// ignored, and the cooldown keeps running.
				if(_mira._TiempoEnTarget == 0.5f)
				{
					_animatorManos.SetTrigger("DisparoSecundario");

					MisilDePlayer _misilAux = Instantiate(_misil, _canionSecundario.position, _canionSecundario.rotation);

					_misilAux._target = _mira.GetTarget();
					_misilAux._offsetTarget = _mira.GetTarget().GetComponent<Apuntable>()._offset;
					
					_canionSecundario.GetComponent<AudioSource>().PlayOneShot(_canionSecundario.GetComponent<AudioSource>().clip);

					_tiempoEntreDisparosSecundario = 0.0f;
				}



			}

		}

		// Unlike the primary timer, this one is never clamped.
		_tiempoEntreDisparosSecundario += Time.deltaTime;

	}

}
