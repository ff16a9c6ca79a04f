// El arranque: hace la parte de Unity para una partida de la mision 1. Registra las escenas "Mision1"
// y "Muerte", las monta con las clases del juego unidas como las une el juego, vuela hacia delante
// disparando con teclas simuladas hasta morir e imprime lo que pasa y la pantalla de resultados.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// Main and Mision1 share the static fields below. Main runs Mision1 through LoadSceneNow and then
/// drives frames by hand. Mision1 must therefore run before the loop reads _jugador, and both
/// scenes must be registered before the load.
/// </summary>
static class Program
{
    /// <summary>
    /// Proyectil turns these layers into masks with 1 &lt;&lt; capa: layer 10 gives 1024 and layer
    /// 8 gives 256. The player's shots use the enemy layer and the turret's missile uses the
    /// player's layer.
    /// </summary>
    const int CapaPlayer = 8, CapaEnemigo = 10;

    /// <summary>
    /// Crear returns the component of type T already on the new object, or adds one. A GameObject
    /// is created with its Transform, so Crear&lt;Transform&gt; returns that Transform and adds no
    /// second one.
    /// </summary>
    static T Crear<T>(string nombre, Transform padre = null, Vector3 posicion = default(Vector3)) where T : Component
    {
        GameObject go = new GameObject(nombre);
        // The parent is set before localPosition, so posicion is an offset from padre. Without a
        // parent it is the world position.
        if (padre != null) go.transform.parent = padre;
        go.transform.localPosition = posicion;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Proyectil turns an Engine prefab into a projectile template with its speed in km/h, the
    /// explosion it spawns and a one-layer mask.
    /// </summary>
    static T Proyectil<T>(string nombre, float velocidadKMH, int capa, GameObject explosion) where T : Bala
    {
        T p = Engine.Prefab(nombre).AddComponent<T>();
        p._velocidadKMH = velocidadKMH;
        p._explosion = explosion;
        p._layerMask = 1 << capa;
        return p;
    }

    /// <summary>
    /// Bloque builds a route block with its Next point 50 units ahead on z. It holds two RutaTarget
    /// points 50 apart, chained first to last. The single probability matches the single block that
    /// Mision1 puts in _posiblesBloques.
    /// </summary>
    static BloqueSimple Bloque(string nombre)
    {
        BloqueSimple b = Engine.Prefab(nombre).AddComponent<BloqueSimple>();
        b._nextPoint = Crear<Transform>("Next", b.transform, new Vector3(0, 0, 50));
        b._primerRuta = Crear<RutaTarget>("Ruta0", b.transform, new Vector3(-3, 52, 0));
        b._ultimoRuta = Crear<RutaTarget>("Ruta1", b.transform, new Vector3(-3, 52, 50));
        b._primerRuta._nextTarget = b._ultimoRuta;
        b._probabilidades = new float[] { 1 };
        return b;
    }

    /// <summary>
    /// Main sets _armadura. Mision1 sets _jugador and _torreta when the scene loads. Main reads all
    /// three after the loop for the final report.
    /// </summary>
    static Armadura _armadura;
    static PlayerControl _jugador;
    static Torreta _torreta;

    static void Main()
    {
        Engine.ShowLog = false;
        Engine.SetLayerName(CapaPlayer, "Player");
        Engine.SetLayerName(CapaEnemigo, "Enemigo");
        // Each name maps to the method that builds that scene. LoadSceneNow("Mision1") runs
        // Mision1, and the loop below stops once the active scene is no longer Mision1.
        Engine.RegisterScene("Mision1", Mision1);
        Engine.RegisterScene("Muerte", EscenaMuerte);

        // La armadura equipada: su energia sube de nivel al recoger 3 capsulas en una partida
        _armadura = Engine.Prefab("Armadura").AddComponent<Armadura>();
        _armadura._nameID = "ARMOR_1";
        // Each array is indexed by a level read from PlayerPrefs, so two entries cover levels 0
        // and 1.
        _armadura._vidaMáxima = new float[] { 100, 150 };
        _armadura._armadura = new float[] { 0.1f, 0.1f };
        _armadura._danioDeArma = new float[] { 25, 25 };
        _armadura._bala = Proyectil<Bala>("Bala", 360, CapaEnemigo, Engine.Prefab("Explosion"));
        MejoraArmaduraMonedas mejora = Crear<MejoraArmaduraMonedas>("MejoraEnergia", _armadura.transform);
        mejora._monedasObjetivo = 3;
        // Armadura.ActualizaMejora has one energy mission here. At level 0 the test 0 < 1 lets the
        // mission raise EnergyLvl to 1. At level 1 the test 1 < 1 fails, so no further upgrade
        // happens.
        _armadura._mejorasEnergy = new IMejoraArmadura[] { mejora };
        // Empty arrays make ActualizaMejora fail its test of 0 < 0 for shield and weapon. Those
        // levels then stay put, and no element is ever indexed.
        _armadura._mejorasShield = _armadura._mejorasWeapon = new IMejoraArmadura[0];
        // While Engine.Construyendo is set, AddComponent sends no Awake or OnEnable. The
        // singletons are therefore only wired up here.
        Engine.Build(() =>
        {
            GameObject singleton = new GameObject("SingletonEntreEscenas");
            singleton.AddComponent<SingletonEntreEscenas>();
            singleton.AddComponent<ManagerGamepadChecker>();
            singleton.AddComponent<ManagerArmadura>()._armaduras = new[] { _armadura };
            singleton.AddComponent<Muerte>();
        });
        // The record and capsule total are read before the run. PlayerPrefs gives 0 for keys never
        // saved, and the cast drops the decimals of the distance.
        Console.WriteLine("Record guardado: " + (int)PlayerPrefs.GetFloat("Mision1Distance") + " m, capsulas en total: " + PlayerPrefs.GetInt("totalEnergizers"));
        Engine.LoadSceneNow("Mision1");

        // The keys stay held until ReleaseKey after the loop, and Space is pressed 0.2 simulated
        // seconds after W.
        Engine.PressKey(KeyCode.W);
        Engine.StepSeconds(0.2f);
        Engine.PressKey(KeyCode.Space);
        // The same live bullet is found again on later frames, so a set of distinct objects gives
        // the number of shots fired.
        HashSet<GameObject> balas = new HashSet<GameObject>();
        // segundo is the next whole-second mark. A frame ending at t = 1.02 prints once and moves
        // the mark to 2, which gives one line per simulated second.
        float segundo = 1;
        // The cap of 120 simulated seconds ends the run even if the scene never changes.
        while (SceneManager.GetActiveScene().name == "Mision1" && Time.time < 120)
        {
            Engine.Step();
            foreach (GameObject bala in Engine.Objects("Bala(Clone)")) balas.Add(bala);
            // _jugador is tested as a bool, which is false once the player is destroyed. Nothing
            // is read from a dead object.
            if (Time.time >= segundo && _jugador)
            {
                segundo += 1;
                // Unlike the shot count, which accumulates in balas, the impact count is only the
                // explosion copies Engine.Objects returns on that frame.
                Console.WriteLine(string.Format("t={0,3:0}s  HUD {1,4} m  z={2,6:0.0}  energia={3,6:0.0}  disparos={4,3}  impactos en la torreta={5,3}  capsulas={6}",
                    Time.time, _jugador._textoEnergizadores.text, _jugador.transform.position.z, _jugador._Energia, balas.Count,
                    Engine.Objects("Explosion(Clone)").Count(), _jugador._cantidadMonedas));
            }
        }
        Engine.ReleaseKey(KeyCode.W);
        Engine.ReleaseKey(KeyCode.Space);
        Console.WriteLine(string.Format("Muerte a los {0:0.0} s, a {1:0.0} m. Vida de la torreta: {2}. Mejoras: {3}", Time.time, _jugador.transform.position.z,
            _torreta._vida, string.Join(", ", Muerte.instance._mejorasConseguidas)));

        // La pantalla de resultados
        Engine.StepSeconds(9);
        // The EscenaMuerte builder below stores its component in ManagerReferencias._escenaMuerte.
        EscenaMuerte escena = ManagerReferencias.instance._escenaMuerte;
        Console.WriteLine("Capsulas: " + escena._textoCantidadMonedad.text + "  Enemigos: " + escena._textoCantidadEnemigos.text
            + "  Distancia: " + escena._textoDistancia.text + "  Record: " + escena._textoDistanciaRecord.text);
        // The builder creates all these texts active with fixed captions. Only those still active
        // are printed.
        foreach (TextMesh texto in new[] { escena._textoShieldMejora, escena._textoEnergyMejora, escena._textoWeaponMejora,
            escena._textoNewRecord, escena._textoSystemFailure, escena._textoNewRank, escena._textoBestRank })
            if (texto.gameObject.activeSelf) Console.WriteLine("Pantalla: " + texto.text);
        // TapToPlay is created inactive, so it prints only if game code has activated it.
        if (escena._tapToPlay.activeSelf) Console.WriteLine("Pantalla: " + escena._tapToPlay.GetComponent<TextMesh>().text);
    }

    static void Mision1()
    {
        // A fixed seed makes each Random.Range call give the same values on every run.
        UnityEngine.Random.InitState(7);
        ManagerReferencias referencias = Crear<ManagerReferencias>("ManagerReferencias");
        referencias._vrInput = Crear<VRInput>("VRInput");
        referencias._daydreamInput = Crear<DaydreamInput>("DaydreamInput");
        referencias._cameraFade = Crear<VRCameraFade>("Fundido");
        referencias._fogManager = Crear<FogManager>("Niebla");
        referencias._fogManager._AlturaMin = -50;
        referencias._fogManager._AlturaMax = 150;
        Crear<F3DPool>("F3DPool");
        Crear<ManagerDificultad>("ManagerDificultad")._distanciasDificultad = new float[] { 500 };

        // El jugador
        GameObject go = new GameObject("Player");
        go.layer = CapaPlayer;
        go.transform.position = new Vector3(0, 50, 0);
        go.AddComponent<CharacterController>();
        // 22050 samples at 44100 Hz make a 0.5 s clip.
        go.AddComponent<AudioSource>().clip = AudioClip.Create("Golpe", 22050, 1, 44100, false);
        // The eyes camera is shared as the view orientation by PlayerControl, Traje and the
        // Disparador target. Aim therefore follows the view.
        Transform ojos = Crear<Camera>("Ojos", go.transform).transform;
        PlayerControl p = go.AddComponent<PlayerControl>();
        p._orientacionVision = ojos;
        p._traje = Crear<Traje>("Traje");
        p._traje._playerControl = p;
        p._traje._orientacionVision = ojos;
        p._impacto = Crear<Impacto>("Impacto");
        p._trianguloVida = Crear<TrianguloVida>("TrianguloVida");
        p._trianguloVida._mascara = Crear<Mask>("Mascara");
        p._trianguloVida._barraVida = Crear<Image>("Barra");
        p._textoEnergizadores = Crear<TextMesh>("Distancia");
        p._hud = Crear<HUDControl>("HUD");
        p._hud._HUDVuelo = new GameObject("HUDVuelo");
        p._hud._HUDCombate = new GameObject("HUDCombate");
        p._mode = PlayerControl.ControlMode.Vuelo;
        p._modoAceleracionAuto = false;
        // 72 km/h is 20 m/s. At that speed the 500 m to the turret take about 25 s.
        p._velocidadMaxKMH = 72;
        p._aceleracionKMH = 36;
        p._desaceleracionKMH = 36;
        p._frenoKMH = 72;
        p._AceleracionDificultad = 0;
        // Misil.Start reads ManagerReferencias.instance._playerControl to aim at this player.
        referencias._playerControl = _jugador = p;

        Disparador d = go.AddComponent<Disparador>();
        d._canion = Crear<AudioSource>("Canion", go.transform, new Vector3(0, 0, 1)).transform;
        d._canionSecundario = Crear<AudioSource>("CanionSecundario", go.transform, new Vector3(-0.5f, 0, 1)).transform;
        // The target is a child of the eyes 30 units ahead, so it moves with the view.
        d._target = Crear<Transform>("Target", ojos, new Vector3(0, 0, 30));
        d._velocidadAtaquePrimario = 0.5f;
        // The player's missile is a 180 km/h template whose mask selects only the enemy layer.
        d._misil = Proyectil<MisilDePlayer>("Misil", 180, CapaEnemigo, Engine.Prefab("Explosion"));
        referencias._animatorManos = Crear<Animator>("Manos");
        Crosshair3D mira = Crear<Crosshair3D>("Mira");
        mira.gameObject.AddComponent<MeshRenderer>();
        mira.cameraController = ojos.GetComponent<Camera>();
        mira.mode = Crosshair3D.CrosshairMode.DynamicObjects;
        // The crosshair's mask selects only layer 10, where the turret is.
        mira._layerMask = 1 << CapaEnemigo;
        referencias._mira = mira;

        // La ruta con el compañero, la torreta al fondo y las capsulas de energia
        BloqueSimple a = Bloque("BloqueA"), b = Bloque("BloqueB");
        a._posiblesBloques = new BloquePadre[] { b };
        b._posiblesBloques = new BloquePadre[] { a };
        StatePatternCompi compi = Crear<StatePatternCompi>("Compi", null, new Vector3(-3, 52, 0));
        compi._animator = compi.gameObject.AddComponent<Animator>();
        compi._playerControl = p;
        compi._velocidadGiro = 5;
        compi._distanciaInicioGiro = 3;
        CintaTransportadoraBifurcacion cinta = Crear<CintaTransportadoraBifurcacion>("Cinta");
        cinta._BloquesIniciales = new BloquePadre[] { a };
        cinta._player = go;
        cinta._compi = compi;
        cinta._numeroBloques = 4;

        // The turret sits 500 units ahead on layer 10 with a 4-unit box collider. The player's
        // layer-10 masks can therefore select it.
        _torreta = Crear<Torreta>("Torreta", null, new Vector3(0, 50, 500));
        _torreta.gameObject.layer = CapaEnemigo;
        _torreta.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        _torreta.gameObject.AddComponent<Animator>();
        _torreta.gameObject.AddComponent<Apuntable>();
        _torreta._vida = 1000;
        _torreta._velocidadAtaque = 1;
        _torreta._rotador = Crear<Transform>("Rotador", _torreta.transform, Vector3.up);
        _torreta._canion1 = Crear<Transform>("Canion1", _torreta._rotador, new Vector3(1, 0, -1));
        _torreta._canion2 = Crear<Transform>("Canion2", _torreta._rotador, new Vector3(-1, 0, -1));
        // Misil.Start sets _velocidadMS = 72 * 0.278 = 20.016 m/s. _errorMinMaxEnX is left at
        // zero, so Random.Range(0, 0) adds no lateral error and it aims straight at the player.
        // Torreta._misil is a GameObject, hence .gameObject.
        _torreta._misil = Proyectil<Misil>("MisilEnemigo", 72, CapaPlayer, Engine.Prefab("ExplosionMisil")).gameObject;

        // One effect prefab is shared by all five capsules.
        GameObject fx = Engine.Prefab("FXEnergia");
        // Five trigger spheres are placed at z = 40, 80, 120, 160 and 200. Three of them reach the
        // _monedasObjetivo of 3 set for the energy upgrade.
        for (int i = 1; i <= 5; i++)
        {
            SphereCollider esfera = Crear<SphereCollider>("Energizador", null, new Vector3(0, 50, 40 * i));
            esfera.isTrigger = true;
            esfera.gameObject.AddComponent<MeshRenderer>();
            Energizador e = esfera.gameObject.AddComponent<Energizador>();
            e._FX = fx;
            e._cantidadEnergia = 15;
        }
    }

    static void EscenaMuerte()
    {
        ManagerReferencias referencias = Crear<ManagerReferencias>("ManagerReferencias");
        EscenaMuerte e = Crear<EscenaMuerte>("EscenaMuerte");
        // texto creates a TextMesh with its starting caption. The captions left empty here are for
        // the counts and distances.
        Func<string, string, TextMesh> texto = (nombre, contenido) =>
        {
            TextMesh t = Crear<TextMesh>(nombre);
            t.text = contenido;
            return t;
        };
        // Each sound gets a blank clip of 44100 samples at 44100 Hz, which is one second long.
        Func<string, AudioSource> audio = nombre =>
        {
            AudioSource s = Crear<AudioSource>(nombre);
            s.clip = AudioClip.Create(nombre, 44100, 1, 44100, false);
            return s;
        };
        e._textoCantidadMonedad = texto("Monedas", "");
        e._textoCantidadEnemigos = texto("Enemigos", "");
        e._textoDistanciaRecord = texto("Record", "");
        e._textoDistancia = texto("Distancia", "");
        e._textoNewRecord = texto("NewRecord", "NEW RECORD");
        e._textoSystemFailure = texto("SystemFailure", "SYSTEM FAILURE");
        e._textoNewRank = texto("NewRank", "NEW RANK");
        e._textoBestRank = texto("BestRank", "BEST RANK");
        e._textoShieldMejora = texto("ShieldMejora", "SHIELD UPGRADE");
        e._textoEnergyMejora = texto("EnergyMejora", "ENERGY UPGRADE");
        e._textoWeaponMejora = texto("WeaponMejora", "WEAPON UPGRADE");
        e._rank = texto("Rank", "");
        e._rank.gameObject.AddComponent<Escalador>();
        e._renderer = Crear<MeshRenderer>("Pantalla");
        e._iconRenderer = Crear<MeshRenderer>("Icono");
        e._maskara = Crear<Animator>("Mascara");
        e._audioFailure = audio("Failure");
        e._audioFin = audio("Fin");
        e._audioRecord = audio("Record");
        e._audioRank = audio("Rank");
        e._audioBestRank = audio("BestRank");
        e._tapToPlay = texto("TapToPlay", "TAP TO PLAY").gameObject;
        // TapToPlay starts hidden, unlike the other texts.
        e._tapToPlay.SetActive(false);
        // Main reads this reference back after the nine-second wait.
        referencias._escenaMuerte = e;
    }
}
