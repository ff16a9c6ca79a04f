/*
 * Drives each tutorial mission type through simulated frames and checks the instructor's speech,
 * countdowns, rings, coins, targets, cars and the final trial by asserting on the scene after
 * fixed steps of time. Every test calls Montar first, which builds a world with an instructor, a
 * follow-up countdown mission called Siguiente and the mission under test, then runs one frame.
 * The fields Montar fills are shared with the test body. Meta and Zona add trigger volumes for the
 * player to fly into, and Coche assembles a car. Tests take the instructor moving on to Siguiente
 * as success, and the player losing control as failure.
 */
using System.Linq;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class PruebasMisiones : PruebaMotor
{
    /// <summary>
    /// World of the current test. Montar sets it, so it stays null until Montar has run.
    /// </summary>
    Mundo _m;
    /// <summary>
    /// Countdown mission that the mission under test hands over to on success. Tests compare the
    /// instructor's mission against it.
    /// </summary>
    CuentaAtras _siguiente;

    /// <summary>
    /// Builds the scene inside Engine.Build and lets preparar finish configuring the new mission
    /// there. It then steps one frame so start-up code has run before any assertion. The mission is
    /// captured from inside the build callback.
    /// </summary>
    T Montar<T>(System.Action<T> preparar) where T : Mision
    {
        T mision = null;
        Engine.Build(() =>
        {
            _m = Mundo.Crear(true);
            _m.jugador._mode = PlayerControl.ControlMode.NoControl;
            _m.ojos.localEulerAngles = new Vector3(0, 5, 0);
            _m.CrearInstructor();
            _siguiente = _m.CrearMision<CuentaAtras>("Siguiente", Vector3.zero);
            // Order 2 gives this mission the clip Locucion02_en that the CuentaAtras test expects
            // after a success.
            _siguiente._ordenLocucion = 2;
            mision = _m.CrearMision<T>("Mision", new Vector3(0, 50, -10));
            // The Instructor test reads this back as the player's maximum speed of 50 once the
            // mission runs.
            mision._velocidad = 50;
            mision._siguienteMision = _siguiente;
            // Runs before the first Step, so whatever preparar assigns is already in place when
            // the objects initialise.
            preparar(mision);
        });
        Engine.Step();
        return mision;
    }

    static BoxCollider Meta(Component mision, float z)
    {
        // A box collider's center is in local space, so z is measured from the mission object's
        // position, not from the world origin.
        BoxCollider meta = mision.gameObject.AddComponent<BoxCollider>();
        meta.isTrigger = true;
        meta.center = new Vector3(0, 50, z);
        meta.size = new Vector3(20, 20, 1);
        return meta;
    }

    static BoxCollider Zona(Transform padre, Vector3 posicion, float ancho = 20)
    {
        // Unlike Meta, each zone is its own child object placed at a world position, so every ring
        // or bomb gets a separate GameObject.
        BoxCollider zona = Crear<BoxCollider>("Zona", padre);
        zona.transform.position = posicion;
        zona.isTrigger = true;
        zona.size = new Vector3(ancho, ancho, 1);
        // The renderer lets tests read whether the attached component hid the object, as Aros does
        // for a passed ring.
        zona.gameObject.AddComponent<MeshRenderer>();
        return zona;
    }

    [Fact]
    public void Instructor()
    {
        CuentaAtras mision = Montar<CuentaAtras>(m => { m._ordenLocucion = 4; m._playAutomatically = true; m._tiempoLimite = 30; });
        InstructorTutorial instructor = _m.instructor;
        Animator anim = instructor.GetComponent<Animator>();
        // The clip name holds the two-digit locution order, a control part and the language. With
        // no controller and English it is Locucion04_Touchpad_en, and the gamepad case below drops
        // the Touchpad part.
        Assert.Equal("Locucion04_Touchpad_en", instructor.GetComponent<AudioSource>().clip.name);

        // Llega junto al jugador y locuta
        Engine.StepSeconds(1);
        // The instructor must stand at an offset of (1, 0, 3) from the player, within 0.1.
        Assert.True(Vector3.Distance(instructor.transform.position, _m.jugador.transform.position + new Vector3(1, 0, 3)) < 0.1f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsTag("Locucion"));
        Assert.Equal(4, anim.GetInteger("Locucion"));
        Assert.True(instructor._locucionAudioSource.isPlaying);
        Assert.False(instructor._mensajeSkip.activeSelf);

        // Al terminar se va y arranca la mision
        Engine.StepSeconds(3);
        Assert.Equal(PlayerControl.ControlMode.Vuelo, _m.jugador.GetModo());
        Assert.Equal(50, _m.jugador._velocidadMaxKMH);
        Assert.False(instructor.GetComponent<Renderer>().enabled);

        // La segunda vez se puede saltar
        mision.Fracaso();
        Engine.StepSeconds(5.5f);
        Assert.True(instructor._mensajeSkip.activeSelf);
        // Fire1 stops the speech and hides the prompt by the next frame, and the player is flying
        // again 1.5 seconds later.
        Engine.PressButton("Fire1");
        Engine.Step();
        Assert.False(instructor._locucionAudioSource.isPlaying);
        Assert.False(instructor._mensajeSkip.activeSelf);
        Engine.StepSeconds(1.5f);
        Assert.Equal(PlayerControl.ControlMode.Vuelo, _m.jugador.GetModo());

        // Con gamepad y en español
        Engine.ConnectControllers(OVRInput.Controller.Gamepad);
        Engine.Step();
        LanguageManager.Instance.ChangeLanguage("es");
        mision._ordenLocucion = 4;
        mision.IniciarInstruccion();
        Assert.Equal("Locucion04_es", instructor.GetComponent<AudioSource>().clip.name);
        Assert.Equal(1, anim.GetInteger("Idioma"));
    }

    [Fact]
    public void InstruccionesMuestranSusVentanasYArrancanLaMision()
    {
        Instrucciones instrucciones = null;
        MisionControlCombate mision = Montar<MisionControlCombate>(m =>
        {
            instrucciones = Crear<Instrucciones>("Instrucciones");
            instrucciones._mision = m;
            // One second per window: the first opens at once, the second at 1 s, and combat mode
            // starts at 2 s. The checks at 0.5, 1.5 and 2.5 s fall between these points.
            instrucciones._tiempoVentana = 1;
            instrucciones._ventanas = new[] { "Ventana1", "Ventana2" }.Select(n =>
            {
                Animator a = Crear<Animator>(n);
                // The Open bool alone moves this controller between Close and Open, so
                // IsName("Open") shows that a window was opened.
                a.runtimeAnimatorController = new RuntimeAnimatorController().State("Close").State("Open")
                    .OnBool("Open", true, "Open").OnBool("Open", false, "Close");
                return a;
            }).ToArray();
        });
        Engine.StepSeconds(0.5f);
        Assert.True(instrucciones._ventanas[0].GetCurrentAnimatorStateInfo(0).IsName("Open"));
        Assert.False(instrucciones._ventanas[1].GetBool("Open"));
        Engine.StepSeconds(1);
        Assert.True(instrucciones._ventanas[1].GetCurrentAnimatorStateInfo(0).IsName("Open"));
        Assert.Equal(PlayerControl.ControlMode.NoControl, _m.jugador.GetModo());
        Engine.StepSeconds(1);
        Assert.Equal(PlayerControl.ControlMode.Combate, _m.jugador.GetModo());
    }

    [Fact]
    public void CuentaAtras()
    {
        CompuertaTuto compuerta = null;
        CuentaAtras mision = Montar<CuentaAtras>(m =>
        {
            m._tiempoLimite = 3;
            m._text = Crear<TextMesh>("Texto");
            Meta(m, 15);
            compuerta = Crear<CompuertaTuto>("Compuerta");
            // The gate only reaches Cerrada through the Cerrar trigger, so seeing that state shows
            // the mission fired it.
            compuerta.gameObject.AddComponent<Animator>().runtimeAnimatorController =
                new RuntimeAnimatorController().State("Abierta").State("Cerrada").OnTrigger("Cerrar", "Cerrada");
            // 44100 samples at 44100 Hz is a one-second clip, long enough to still be playing at
            // the check.
            compuerta.gameObject.AddComponent<AudioSource>().clip = AudioClip.Create("Cierre", 44100, 1, 44100, false);
            m._compuertaTrasera = compuerta;
        });
        mision.Iniciar();
        Assert.Equal("003", mision._text.text);
        Engine.StepSeconds(2.5f);

        // Llegar a la meta a tiempo: la siguiente instruccion y la compuerta se cierra
        Assert.False(mision.enabled);
        Assert.Equal("", mision._text.text);
        Assert.Equal(_siguiente, _m.instructor._mision);
        Assert.Equal("Locucion02_en", _m.instructor.GetComponent<AudioSource>().clip.name);
        Assert.True(compuerta.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Cerrada"));
        Assert.True(compuerta.GetComponent<AudioSource>().isPlaying);

        // Sin tiempo: sin control, locucion de fracaso, fundido, vuelta al inicio, imagen de fracaso 4 s
        _siguiente._tiempoLimite = 1;
        _siguiente.Iniciar();
        Engine.StepSeconds(1.1f);
        Assert.Equal(PlayerControl.ControlMode.NoControl, _m.jugador.GetModo());
        // Only the Locucion1 prefix is required, so the exact failure clip is not pinned down.
        Assert.StartsWith("Locucion1", _m.instructor._locucionAudioSource.clip.name);
        Assert.True(_m.fundido.IsFading);
        Engine.StepSeconds(0.3f);
        // After the 0.3 s fade the player has been moved back to the mission's _posicionInicial.
        Assert.True(Vector3.Distance(_m.jugador.transform.position, _siguiente._posicionInicial.position) < 0.1f);
        Assert.True(_siguiente._fracasoTexto.enabled);
        Engine.StepSeconds(4);
        Assert.False(_siguiente._fracasoTexto.enabled);
        Engine.StepSeconds(1);
        Assert.Equal("Locucion01_en", _m.instructor.GetComponent<AudioSource>().clip.name);
        Assert.True(_m.instructor.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void Aros()
    {
        Aro primero = null, segundo = null;
        CuentaAtras mision = Montar<CuentaAtras>(m =>
        {
            m._tiempoLimite = 30;
            // Both rings share this effect prefab, and counting its clones later shows how many
            // rings were crossed.
            GameObject efecto = Engine.Prefab("Cruzado");
            primero = Zona(m.transform, new Vector3(0, 50, 10)).gameObject.AddComponent<Aro>();
            segundo = Zona(m.transform, new Vector3(0, 50, 25)).gameObject.AddComponent<Aro>();
            // Rings are chained, the first leading to the second, with limits of 0.5 s and 3 s.
            primero._nextAro = segundo;
            primero._tiempoLimite = 0.5f;
            segundo._tiempoLimite = 3;
            primero._efectoCruzado = segundo._efectoCruzado = efecto;
            Crear<TextMesh>("Tiempo", primero.transform);
        });
        mision.Iniciar();
        Engine.StepSeconds(0.3f);
        // A 0.5 s limit minus 0.3 s elapsed leaves 0,20, printed with two decimals. The separator
        // is normalised because float formatting follows the current culture.
        Assert.Equal("0,20", primero.GetComponentInChildren<TextMesh>().text.Replace(".", ","));

        // Un aro pasado de tiempo hace fracasar la mision
        Engine.StepSeconds(0.5f);
        Assert.Equal(PlayerControl.ControlMode.NoControl, _m.jugador.GetModo());
        Assert.Equal("", primero.GetComponentInChildren<TextMesh>().text);

        // La mision vuelve a empezar tras la instruccion; los aros en orden y a tiempo la superan
        primero._tiempoLimite = 3;
        Engine.StepSeconds(12);
        Assert.Equal(2, Engine.Objects("Cruzado(Clone)").Count());
        Assert.False(primero.GetComponent<Renderer>().enabled);
        Assert.Equal(_siguiente, _m.instructor._mision);
        Assert.True(mision._misionSuperada);
    }

    [Fact]
    public void Monedas()
    {
        Moneda[] monedas = null;
        BoxCollider meta = null;
        MisionCogerMonedas mision = Montar<MisionCogerMonedas>(m =>
        {
            m._monedasParaSuperar = 2;
            m._text = Crear<TextMesh>("Texto");
            meta = Meta(m, 30);
            // Only the coin at x 0 lies on the path of the first run. The other two sit 30 units
            // to each side at z 12.
            monedas = new[] { new Vector3(0, 50, 5), new Vector3(30, 50, 12), new Vector3(-30, 50, 12) }.Select(p =>
            {
                SphereCollider esfera = Crear<SphereCollider>("Moneda", m.transform);
                esfera.transform.position = p;
                esfera.isTrigger = true;
                esfera.gameObject.AddComponent<MeshRenderer>();
                return esfera.gameObject.AddComponent<Moneda>();
            }).ToArray();
        });
        mision.Iniciar();
        Assert.Equal("0/2", mision._text.text);
        Engine.StepSeconds(1.5f);
        Assert.Equal("1/2", mision._text.text);
        Assert.False(monedas[0].GetComponent<Renderer>().enabled);

        // Con pocas monedas la meta la hace fracasar y las monedas vuelven
        Engine.StepSeconds(1.5f);
        // Failure resets the counter to 0/2 and shows the collected coin again.
        Assert.Equal("0/2", mision._text.text);
        Assert.True(monedas[0].GetComponent<Renderer>().enabled);
        Assert.Equal(PlayerControl.ControlMode.NoControl, _m.jugador.GetModo());

        // Con suficientes, la supera
        monedas[1].transform.position = new Vector3(0, 50, 12);
        Engine.StepSeconds(12);
        Assert.Equal("", mision._text.text);
        Assert.Equal(_siguiente, _m.instructor._mision);
    }

    [Fact]
    public void Dianas()
    {
        DronEntrenamiento01DianaTutorial fija = null, movil = null;
        Diana diana = null;
        MisionDianas mision = Montar<MisionDianas>(m =>
        {
            m._dianasObjetivo = 2;
            m._tiempoLimite = 2;
            m._text = Crear<TextMesh>("Texto");
            m._shotMsg = new GameObject("Dispara");
            m._shotMsg.SetActive(false);
            m._posicionInicial.position = new Vector3(0, 50, -20);
            Meta(m, 12);
            // Two drones at z 40. The second gets a destination 10 units above its start.
            DronEntrenamiento01DianaTutorial[] drones = new[] { new Vector3(5, 50, 40), new Vector3(-5, 50, 40) }.Select(p =>
            {
                DronEntrenamiento01DianaTutorial d = Crear<DronEntrenamiento01DianaTutorial>("DianaDron", m.transform);
                d.transform.position = p;
                d.gameObject.AddComponent<Animator>();
                return d;
            }).ToArray();
            fija = drones[0];
            movil = drones[1];
            movil._posicionDestino = Crear<Transform>("Destino");
            movil._posicionDestino.position = new Vector3(-5, 60, 40);
            diana = Crear<Diana>("Diana", m.transform);
            diana.gameObject.AddComponent<MeshRenderer>();
            diana.gameObject.AddComponent<BoxCollider>();
        });
        // A hit before the mission starts leaves the fixed drone in place.
        fija.RecibeDamage(10, Vector3.zero);
        Engine.StepSeconds(0.5f);
        Assert.Equal(new Vector3(5, 50, 40), fija.transform.position);
        // The moving drone heads toward y 60. It is between 54 and 56 at 0.5 s and still below 58
        // at 2 s.
        Assert.InRange(movil.transform.position.y, 54, 56);
        Engine.StepSeconds(1.5f);
        Assert.True(movil.transform.position.y < 58);

        // Llegar a la meta sin los impactos: fracaso, y las dianas ya no se rompen
        mision.Iniciar();
        Assert.Equal("0/2", mision._text.text);
        Assert.True(mision._shotMsg.activeSelf);
        Engine.StepSeconds(1.6f);
        Assert.Equal(PlayerControl.ControlMode.NoControl, _m.jugador.GetModo());
        // On failure the instructor keeps this mission, so it is replayed rather than replaced by
        // Siguiente.
        Assert.Equal(mision, _m.instructor._mision);
        Assert.Equal("", mision._text.text);
        Assert.False(mision._shotMsg.activeSelf);
        fija.RecibeDamage(10, Vector3.zero);
        Engine.Step();
        Assert.Equal(new Vector3(5, 50, 40), fija.transform.position);

        // Tras la instruccion, desde mas atras: 2/2, pero el tiempo se acaba antes de la meta y las dianas
        // vuelven; con mas tiempo, 2/2 y la meta la superan
        for (int intento = 0; intento < 2; intento++)
        {
            // Steps frame by frame until the shot prompt reappears, which marks the mission
            // running again after the instruction. The 900-frame cap bounds the wait.
            for (int f = 0; f < 900 && !mision._shotMsg.activeSelf; f++) Engine.Step();
            fija.RecibeDamage(10, Vector3.zero);
            diana.RecibeDamage(10, Vector3.zero);
            Assert.Equal("2/2", mision._text.text);
            Assert.False(diana.GetComponent<Renderer>().enabled);
            Engine.StepSeconds(1);
            // A hit drone drops below y 49.1 within a second.
            Assert.True(fija.transform.position.y < 49.1f);
            Engine.StepSeconds(1.1f);
            // On the first attempt the 2 s limit runs out and the drone is reset to its start.
            // With the limit raised to 4 s, the second attempt leaves it fallen.
            Assert.Equal(intento == 0, fija.transform.position == new Vector3(5, 50, 40));
            mision._tiempoLimite = 4;
        }
        Engine.StepSeconds(1.5f);
        Assert.Equal(_siguiente, _m.instructor._mision);
    }

    /// <summary>
    /// One car under grupo: a 4-unit trigger cube with a one-second engine clip, a 50 to 60 km/h
    /// speed range and a link to the mission it fails on contact.
    /// </summary>
    static void Coche(Transform grupo, Mision mision)
    {
        BoxCollider caja = Crear<BoxCollider>("Coche", grupo);
        caja.isTrigger = true;
        caja.size = new Vector3(4, 4, 4);
        caja.gameObject.AddComponent<AudioSource>().clip = AudioClip.Create("Motor", 44100, 1, 44100, false);
        caja.gameObject.AddComponent<CocheDeGrupo>()._rangoDeVelocidadKMH = new Vector2(50, 60);
        caja.gameObject.AddComponent<Coche>()._mision = mision;
    }

    [Fact]
    public void Coches()
    {
        Vehiculos grupo = null;
        BoxCollider meta = null;
        MisionCoches mision = Montar<MisionCoches>(m =>
        {
            // With no energy drain, the energy of 25 set by Iniciar stays fixed, so the later
            // restore to 1000 is the only change.
            _m.jugador._perdidaEnergia = 0;
            meta = Meta(m, 200);
            grupo = Crear<Vehiculos>("Grupo", m.transform);
            grupo.transform.position = new Vector3(0, 50, 60);
            // Turned 180 degrees, so the cars drive toward lower z, toward the player.
            grupo.transform.eulerAngles = new Vector3(0, 180, 0);
            grupo.enabled = false;
            Coche(grupo.transform, m);
            GameObject prefab = Engine.Prefab("GrupoUnido");
            Vehiculos unido = prefab.AddComponent<Vehiculos>();
            unido._vehiculosUnidos = grupo;
            // The joined group is linked to grupo through _vehiculosUnidos and is checked to start
            // together with it.
            unido._distanciaParaArrancar = -1000;
            Coche(prefab.transform, m);
            // The spawner instantiates the prefab at its child Posicion, (40, 50, 100) facing
            // back, and exactly one clone exists once Montar returns.
            InstanciarGruposCoche instanciador = Crear<InstanciarGruposCoche>("Grupos");
            instanciador._grupoDeCoches = prefab;
            Transform posicion = Crear<Transform>("Posicion", instanciador.transform);
            posicion.position = new Vector3(40, 50, 100);
            posicion.eulerAngles = new Vector3(0, 180, 0);
        });
        Vehiculos unidoEnEscena = Engine.Objects("GrupoUnido(Clone)").Single().GetComponent<Vehiculos>();
        mision.Iniciar();
        Assert.Equal(25, _m.jugador._Energia);
        Engine.StepSeconds(0.5f);
        Assert.Equal(new Vector3(0, 50, 60), grupo.transform.position);

        // Los coches arrancan al acercarse el jugador, el grupo unido con ellos
        Engine.StepSeconds(1.5f);
        Assert.True(grupo._arrancado && unidoEnEscena._arrancado);
        Assert.True(grupo.transform.position.z < 55 && unidoEnEscena.transform.position.z < 100);
        Assert.True(grupo.GetComponentInChildren<AudioSource>().isPlaying);

        // Un coche que toca al jugador hace fracasar la mision y los coches vuelven
        Engine.StepSeconds(1.5f);
        Assert.Equal(PlayerControl.ControlMode.NoControl, _m.jugador.GetModo());
        Assert.Equal(new Vector3(0, 50, 60), grupo.transform.position);
        Assert.False(grupo.enabled || grupo._arrancado || unidoEnEscena._arrancado);

        // Superarla devuelve la energia y quita la mision
        meta.center = new Vector3(0, 50, 5);
        Engine.StepSeconds(11);
        Assert.Equal(1000, _m.jugador._Energia);
        Assert.False(mision.enabled);
        Engine.StepSeconds(5);
        // A destroyed Unity object converts to false, so this checks that the mission object was
        // removed after success.
        Assert.False(mision);
    }

    [Fact]
    public void ControlDeCombateYPruebaFinal()
    {
        CintaTransportadoraBifurcacion ruta = null;
        MisionControlCombate combate = null;
        EsferaTutorial esfera = null;
        Bomb bomba = null;
        // An empty scene registered as LoadingScreen, so the load at the end of the final trial
        // has a scene to open.
        Engine.RegisterScene("LoadingScreen", () => { });
        MisionUltima mision = Montar<MisionUltima>(m =>
        {
            // The random route is given to the mission. It holds 3 children once the mission
            // starts and none a second after failure.
            ruta = _m.CrearRuta(false);
            m._creadorBloquesRandom = ruta;
            m._tiempoLimite = 3;
            m._energiaInicial = 1000;
            m._exitoTexto = Crear<UnityEngine.UI.Image>("Exito");
            m._exitoTexto.enabled = false;
            bomba = Zona(m.transform, new Vector3(0, 50, 15)).gameObject.AddComponent<Bomb>();
            esfera = Crear<EsferaTutorial>("Esfera");
            esfera.gameObject.AddComponent<MeshRenderer>();
            esfera.Fracaso = m._fracasoTexto;
            esfera.Exito = m._exitoTexto;
            // Running a combat mission first puts the player in Combate mode before the final
            // trial.
            combate = _m.CrearMision<MisionControlCombate>("Combate", Vector3.zero);
            _m.instructor._mision = m;
        });
        combate.Iniciar();
        Engine.Step();
        Assert.Equal(PlayerControl.ControlMode.Combate, _m.jugador.GetModo());

        // La prueba final: la ruta aleatoria empieza y la energia baja
        _m.niebla._FogStart = 99;
        mision.Iniciar();
        Assert.Equal(3, ruta.transform.childCount);
        Engine.StepSeconds(1);
        // Energy drops by about 25 from 1000 in the first second. Precision 0 compares both values
        // rounded to whole units.
        Assert.Equal(1000 - 25, _m.jugador._Energia, 0);
        Assert.False(esfera.GetComponent<Renderer>().enabled);

        // La bomba la hace fracasar: niebla, ruta y energia vuelven
        Engine.StepSeconds(1.5f);
        // The bomb zone at z 15 fails the trial within 2.5 seconds.
        Assert.Equal(PlayerControl.ControlMode.NoControl, _m.jugador.GetModo());
        Assert.Equal(1000, _m.jugador._Energia);
        Assert.Equal(0, _m.jugador._perdidaEnergia);
        Assert.Equal(10, _m.niebla._FogStart);
        Assert.True(esfera.GetComponent<Renderer>().enabled);
        Engine.StepSeconds(1);
        Assert.Equal(0, ruta.transform.childCount);

        // Sobrevivir el tiempo la supera: se guarda, se muestra el exito y se carga el menu
        Object.Destroy(bomba.gameObject);
        Engine.StepSeconds(10.7f);
        // Success stores TutoTerminado, shows the success image and plays Locucion12_en. Four
        // seconds later LoadingScreen is active with Menu queued.
        Assert.Equal(1, PlayerPrefs.GetInt("TutoTerminado"));
        Assert.True(mision._exitoTexto.enabled && esfera.GetComponent<Renderer>().enabled);
        Assert.Equal("Locucion12_en", _m.instructor._locucionAudioSource.clip.name);
        Engine.StepSeconds(4);
        Assert.Equal("LoadingScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("Menu", LoadingManager._escenaACargar);
    }
}
