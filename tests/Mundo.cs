/*
 * Builds a test world in code: named layers, one armour, the cross-scene singleton with its
 * managers, a ManagerReferencias wired to input, fog and fade, and a flying player with suit, HUD
 * and speed limits. Crear returns a Mundo that holds every piece, so tests can reach them. The
 * instance builders CrearArmas, CrearRuta, CrearInstructor and CrearMision read fields that Crear
 * filled (jugador, ojos, referencias, armadura), so Crear must run first. CrearMision also writes
 * to instructor, so it must follow CrearInstructor. The static helpers Proyectil, Hijo, Torreta
 * and Bloque make prefabs and positioned children that those builders reuse.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

// El pequeño mundo del jugador, montado como lo monta la escena: SingletonEntreEscenas (con
// ManagerGamepadChecker, ManagerArmadura y Muerte), ManagerReferencias, las entradas y el jugador.
public class Mundo
{
    /// <summary>
    /// These are used both as layer indices (go.layer) and as bit masks. For example, 1 &lt;&lt;
    /// CapaEnemigo is 1024, a mask that selects only the enemy layer.
    /// </summary>
    public const int CapaPlayer = 8;
    public const int CapaMagnetismo = 9;
    public const int CapaEnemigo = 10;

    public SingletonEntreEscenas singleton;
    public ManagerArmadura armaduras;
    public Armadura armadura;
    public ManagerReferencias referencias;
    public VRInput vrInput;
    public DaydreamInput daydream;
    public FogManager niebla;
    public PlayerControl jugador;
    public CharacterController controller;
    public Transform ojos;
    public Traje traje;
    public Impacto impacto;
    public TrianguloVida triangulo;
    public HUDControl hud;
    public VRCameraFade fundido;
    public Disparador disparador;
    public Crosshair3D mira;
    public Animator manos;
    public InstructorTutorial instructor;
    public ListaLocuciones locuciones;

    // Se llama dentro de Engine.Build, antes de que nada despierte.
    public static Mundo Crear(bool tutorial = false)
    {
        // Layer names are registered before any object is created, so the layers already have
        // names when objects are put on them.
        Engine.SetLayerName(CapaPlayer, "Player");
        Engine.SetLayerName(CapaMagnetismo, "Magnetismo");
        Engine.SetLayerName(CapaEnemigo, "Enemigo");
        Mundo m = new Mundo();

        // Each stat array holds two values; the armour tests show they are read by upgrade level.
        // The upgrade arrays are set to empty arrays, not left null.
        m.armadura = Engine.Prefab("Armadura1").AddComponent<Armadura>();
        m.armadura._nameID = "ARMOR_1";
        m.armadura._vidaMáxima = new float[] { 500, 800 };
        m.armadura._armadura = new float[] { 0.1f, 0.2f };
        m.armadura._danioDeArma = new float[] { 20, 40 };
        m.armadura._mejorasShield = new IMejoraArmadura[0];
        m.armadura._mejorasEnergy = new IMejoraArmadura[0];
        m.armadura._mejorasWeapon = new IMejoraArmadura[0];

        // One GameObject carries the singleton and its managers together. ManagerArmadura gets a
        // list with just the one armour, which is index 0.
        GameObject singleton = new GameObject("SingletonEntreEscenas");
        m.singleton = singleton.AddComponent<SingletonEntreEscenas>();
        singleton.AddComponent<ManagerGamepadChecker>();
        m.armaduras = singleton.AddComponent<ManagerArmadura>();
        m.armaduras._armaduras = new[] { m.armadura };
        singleton.AddComponent<Muerte>();

        // Each manager is created on its own object, and its reference is then handed to
        // ManagerReferencias.
        m.referencias = new GameObject("ManagerReferencias").AddComponent<ManagerReferencias>();
        m.vrInput = new GameObject("VRInput").AddComponent<VRInput>();
        m.daydream = new GameObject("DaydreamInput").AddComponent<DaydreamInput>();
        m.niebla = new GameObject("Niebla").AddComponent<FogManager>();
        // The fog's height range spans -100 to 1000, which contains the player's start height of
        // 50.
        m.niebla._AlturaMin = -100;
        m.niebla._AlturaMax = 1000;
        m.fundido = new GameObject("Fundido").AddComponent<VRCameraFade>();
        m.referencias._vrInput = m.vrInput;
        m.referencias._daydreamInput = m.daydream;
        m.referencias._fogManager = m.niebla;
        m.referencias._cameraFade = m.fundido;

        // The player sits on layer 8, apart from the enemy layer that the weapon masks select.
        GameObject jugador = new GameObject("Player");
        jugador.layer = CapaPlayer;
        m.controller = jugador.AddComponent<CharacterController>();
        AudioSource audio = jugador.AddComponent<AudioSource>();
        // 44100 samples at 44100 Hz in one channel gives a one-second mono clip.
        audio.clip = AudioClip.Create("golpe", 44100, 1, 44100, false);
        // The eyes are a child of the player and carry the Camera. CrearArmas later reads that
        // camera for the crosshair and hangs the firing target off it.
        m.ojos = new GameObject("Ojos").transform;
        m.ojos.parent = jugador.transform;
        m.ojos.gameObject.AddComponent<Camera>();
        // Traje and PlayerControl point at each other; the back-reference is set further down,
        // once the player exists.
        m.traje = new GameObject("Traje").AddComponent<Traje>();
        m.traje._orientacionVision = m.ojos;
        m.impacto = new GameObject("Impacto").AddComponent<Impacto>();
        m.impacto.gameObject.AddComponent<MeshRenderer>();
        m.triangulo = new GameObject("TrianguloVida").AddComponent<TrianguloVida>();
        m.triangulo._mascara = new GameObject("Mascara").AddComponent<Mask>();
        m.triangulo._barraVida = new GameObject("Barra").AddComponent<Image>();
        m.hud = new GameObject("HUD").AddComponent<HUDControl>();
        m.hud._HUDVuelo = new GameObject("HUDVuelo");
        m.hud._HUDCombate = new GameObject("HUDCombate");

        // PlayerControl is added only after everything it references exists, so all its fields can
        // be filled in one pass.
        m.jugador = jugador.AddComponent<PlayerControl>();
        m.jugador._tutorial = tutorial;
        m.jugador._orientacionVision = m.ojos;
        m.jugador._traje = m.traje;
        m.jugador._impacto = m.impacto;
        m.jugador._trianguloVida = m.triangulo;
        m.jugador._textoEnergizadores = new GameObject("Distancia").AddComponent<TextMesh>();
        m.jugador._hud = m.hud;
        m.jugador._mode = PlayerControl.ControlMode.Vuelo;
        // In metres per second, 72 km/h is 20 m/s and 36 km/h is 10 m/s, so the player ranges from
        // standing still up to 20 m/s.
        m.jugador._velocidadMinKMH = 0;
        m.jugador._velocidadMaxKMH = 72;
        m.jugador._aceleracionKMH = 36;
        m.jugador._desaceleracionKMH = 36;
        m.jugador._frenoKMH = 72;
        m.jugador._velocidadCombateKMH = 36;
        // With this set to zero, the difficulty acceleration adds nothing.
        m.jugador._AceleracionDificultad = 0;
        m.traje._playerControl = m.jugador;
        m.referencias._playerControl = m.jugador;
        // The player starts 50 m up, the same height as the route points that Bloque places.
        jugador.transform.position = new Vector3(0, 50, 0);
        return m;
    }

    /// <summary>
    /// Each call makes a fresh prefab and its own fresh Explosion prefab. capas is a layer bit
    /// mask, not a layer number.
    /// </summary>
    public static T Proyectil<T>(string nombre, float velocidadKMH, int capas) where T : Bala
    {
        T proyectil = Engine.Prefab(nombre).AddComponent<T>();
        proyectil._velocidadKMH = velocidadKMH;
        proyectil._explosion = Engine.Prefab("Explosion");
        proyectil._layerMask = capas;
        return proyectil;
    }

    /// <summary>
    /// The parent is set before localPosition, so posicion is measured from padre.
    /// </summary>
    public static Transform Hijo(string nombre, Transform padre, Vector3 posicion)
    {
        Transform t = new GameObject(nombre).transform;
        t.parent = padre;
        t.localPosition = posicion;
        return t;
    }

    // El Disparador del jugador, su mira y las manos.
    public void CrearArmas()
    {
        // 360 km/h is 100 m/s and the missile's 180 km/h is 50 m/s. All three projectiles use the
        // mask 1024, the enemy layer only.
        armadura._bala = Proyectil<Bala>("Bala", 360, 1 << CapaEnemigo);
        disparador = jugador.gameObject.AddComponent<Disparador>();
        disparador._bala = Proyectil<Bala>("BalaTutorial", 360, 1 << CapaEnemigo);
        disparador._misil = Proyectil<MisilDePlayer>("Misil", 180, 1 << CapaEnemigo);
        disparador._misil._damage = 300;
        // The two cannons sit 0.5 m either side of the player and 1 m ahead. The aim target is 30
        // m in front of the eyes, the same depth as the crosshair's fixedDepth.
        disparador._canion = Hijo("Canion", jugador.transform, new Vector3(0.5f, 0, 1));
        disparador._canion.gameObject.AddComponent<AudioSource>();
        disparador._canionSecundario = Hijo("CanionSecundario", jugador.transform, new Vector3(-0.5f, 0, 1));
        disparador._canionSecundario.gameObject.AddComponent<AudioSource>();
        disparador._target = Hijo("Target", ojos, new Vector3(0, 0, 30));
        disparador._velocidadAtaquePrimario = 0.5f;
        disparador._velocidadAtaqueSecundario = 0.2f;
        manos = new GameObject("Manos").AddComponent<Animator>();
        referencias._animatorManos = manos;
        mira = new GameObject("Mira").AddComponent<Crosshair3D>();
        mira.gameObject.AddComponent<MeshRenderer>();
        // The crosshair uses the camera on the eyes, which Crear added.
        mira.cameraController = ojos.GetComponent<Camera>();
        mira.mode = Crosshair3D.CrosshairMode.DynamicObjects;
        mira.fixedDepth = 30;
        mira._layerMask = 1 << CapaEnemigo;
        mira._miraApuntado = new GameObject("MiraApuntado").AddComponent<MiraApuntado>();
        mira._miraApuntado._miraApuntadoMat = new Material("MiraApuntado");
        referencias._mira = mira;
    }

    // Una torreta: un iDamageable con su collider en la capa de enemigos.
    public static Torreta Torreta(Vector3 posicion, RuntimeAnimatorController controlador = null)
    {
        // The turret sits on layer 10, so the player's projectile masks and the crosshair mask
        // (all 1 << CapaEnemigo) select it.
        GameObject go = new GameObject("Torreta");
        go.layer = CapaEnemigo;
        go.transform.position = posicion;
        // The box collider is 2 m on each side. Apuntable's offset raises the aim point 1 m.
        go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        go.AddComponent<Animator>().runtimeAnimatorController = controlador;
        go.AddComponent<Apuntable>()._offset = Vector3.up;
        Torreta torreta = go.AddComponent<Torreta>();
        torreta._vida = 1000;
        torreta._velocidadAtaque = 1;
        // The rotator sits 1 m above the turret's base. The cannons sit 1 m either side of the
        // rotator and 1 m behind it, so they turn with it.
        torreta._rotador = Hijo("Rotador", go.transform, Vector3.up);
        torreta._canion1 = Hijo("Canion1", torreta._rotador, new Vector3(1, 0, -1));
        torreta._canion2 = Hijo("Canion2", torreta._rotador, new Vector3(-1, 0, -1));
        return torreta;
    }

    // La ruta sin fin: dos bloques que se encadenan, el ManagerDificultad y el compañero que la sigue.
    public CintaTransportadoraBifurcacion CrearRuta(bool alInicio)
    {
        // A single difficulty distance of 60 is given.
        new GameObject("ManagerDificultad").AddComponent<ManagerDificultad>()._distanciasDificultad = new float[] { 60 };
        StatePatternCompi compi = new GameObject("Compi").AddComponent<StatePatternCompi>();
        compi._animator = compi.gameObject.AddComponent<Animator>();
        compi._playerControl = jugador;
        compi._velocidadGiro = 5;
        compi._distanciaInicioGiro = 3;
        compi._nextTarget = new GameObject("Parada").AddComponent<RutaTarget>();
        compi._nextTarget._tipo = RutaTarget.TipoTarget.Parada;
        // Each block lists the other as its only successor, with probability 1.
        BloqueSimple a = Bloque<BloqueSimple>("BloqueA"), b = Bloque<BloqueSimple>("BloqueB");
        a._posiblesBloques = new BloquePadre[] { b };
        b._posiblesBloques = new BloquePadre[] { a };
        a._probabilidades = b._probabilidades = new float[] { 1 };
        CintaTransportadoraBifurcacion cinta = new GameObject("Cinta").AddComponent<CintaTransportadoraBifurcacion>();
        cinta._BloquesIniciales = new BloquePadre[] { a };
        cinta._player = jugador.gameObject;
        cinta._compi = compi;
        // The conveyor keeps three blocks. alInicio says whether they are built at start.
        cinta._numeroBloques = 3;
        cinta._crearAlInicio = alInicio;
        return cinta;
    }

    // Un bloque de 50 m con su punto siguiente y su ruta para el compañero.
    public static T Bloque<T>(string nombre) where T : BloquePadre
    {
        // Next is 50 m ahead along z. The two route points are at 50 m height, at the block's
        // start and end, and the first is linked to the last.
        GameObject go = Engine.Prefab(nombre);
        T bloque = go.AddComponent<T>();
        bloque._nextPoint = Hijo("Next", go.transform, new Vector3(0, 0, 50));
        bloque._primerRuta = Hijo("Ruta0", go.transform, new Vector3(0, 50, 0)).gameObject.AddComponent<RutaTarget>();
        bloque._ultimoRuta = Hijo("Ruta1", go.transform, new Vector3(0, 50, 50)).gameObject.AddComponent<RutaTarget>();
        bloque._primerRuta._nextTarget = bloque._ultimoRuta;
        return bloque;
    }

    // El instructor del tutorial y sus locuciones (los clips vienen de SmartLocalization). Su
    // controlador: llega, locuta (OnLocutando) y al terminar o saltarla arranca (OnArrancando).
    public void CrearInstructor()
    {
        RuntimeAnimatorController controlador = new RuntimeAnimatorController().State("Idle")
            .State("Locucion", 2, "Arrancar", "Locucion").Event("Locucion", 0.05f, "OnLocutando")
            .State("Arrancar", 0.5f, "Idle").Event("Arrancar", 0.5f, "OnArrancando")
            .OnTrigger("Locutar", "Locucion").OnTrigger("TerminarLocucion", "Arrancar");
        // Only the array lengths are set here (10 voice lines, 3 failures, 3 successes); every
        // entry stays null.
        locuciones = new GameObject("ListaLocuciones").AddComponent<ListaLocuciones>();
        locuciones._locuciones = new AudioClip[10];
        locuciones._fracasos = new AudioClip[3];
        locuciones._exitos = new AudioClip[3];
        GameObject go = new GameObject("Instructor");
        go.AddComponent<Animator>().runtimeAnimatorController = controlador;
        go.AddComponent<AudioSource>();
        go.AddComponent<MeshRenderer>();
        instructor = go.AddComponent<InstructorTutorial>();
        instructor._mensajeSkip = new GameObject("Skip");
        instructor._mensajeSkip.AddComponent<HideSkipMsg>();
        // The instructor's offsets relative to the player are (1,0,3) when entering and (10,0,20)
        // when leaving. Its speed is 20.
        instructor._OffsetFromPlayerEnter = new Vector3(1, 0, 3);
        instructor._OffsetFromPlayerExit = new Vector3(10, 0, 20);
        instructor._velocidadMS = 20;
        referencias._instructor = instructor;
    }

    // Una mision del tutorial con lo que su fracaso usa.
    public T CrearMision<T>(string nombre, Vector3 inicio) where T : Mision
    {
        // This sets instructor._mision, so CrearInstructor must run first or instructor is still
        // null.
        T mision = new GameObject(nombre).AddComponent<T>();
        mision._posicionInicial = new GameObject("Inicio" + nombre).transform;
        mision._posicionInicial.position = inicio;
        mision._fracasoTexto = new GameObject("Fracaso" + nombre).AddComponent<UnityEngine.UI.Image>();
        mision._fracasoTexto.enabled = false;
        instructor._mision = mision;
        return mision;
    }
}
