/*
 * Tests enemy behaviour: a turret that fires missiles in volleys, a ground drone spawned by an
 * instancer that patrols and shoots, and two training drones, one moving and one static, that fire
 * bullets or a laser. Each test builds its scene inside Engine.Build, giving enemies animator
 * controllers built in the test whose triggers and bools the enemy scripts drive. It then moves
 * the player to chosen distances, steps time, and infers shots and deaths by counting clones by
 * name with Cuantos. Dron is the shared builder for the training drones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PruebasEnemigos : PruebaMotor
{
    /// <summary>
    /// Counts live scene objects with exactly this name. Instantiated copies carry the "(Clone)"
    /// suffix, which is why callers include it.
    /// </summary>
    static int Cuantos(string nombre)
    {
        return Engine.Objects(nombre).Count();
    }

    [Fact]
    public void Torreta()
    {
        Mundo m = null;
        Torreta torreta = null;
        // Disparar lasts 0.3 s and falls back to Idle, so the turret can be triggered again.
        // Muerte has no way out.
        RuntimeAnimatorController controlador = new RuntimeAnimatorController().State("Idle")
            .State("Disparar", 0.3f, "Idle").State("Muerte").OnTrigger("Disparar", "Disparar").OnTrigger("Morir", "Muerte");
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            m.jugador._mode = PlayerControl.ControlMode.NoControl;
            m.controller.radius = 1.5f;
            Crear<F3DPool>("F3DPool");
            torreta = Mundo.Torreta(new Vector3(0, 50, 100), controlador);
            // The enemy missile's mask 1 << CapaPlayer holds only the player layer. Its damage is
            // set to 50.
            Misil misil = Mundo.Proyectil<Misil>("MisilEnemigo", 72, 1 << Mundo.CapaPlayer);
            misil._damage = 50;
            torreta._misil = misil.gameObject;
        });
        Engine.StepSeconds(1);
        // From the player's starting position the turret launches nothing in a full second.
        Assert.Equal(0, Cuantos("MisilEnemigo(Clone)"));

        // With the player 40 m away, two steps already produce one volley of two missiles, and the
        // rotator must face the player to within 0.01.
        m.jugador.transform.position = new Vector3(0, 50, 60);
        Engine.Step(2);
        Assert.Equal(2, Cuantos("MisilEnemigo(Clone)"));
        Assert.True(Vector3.Distance(torreta._rotador.forward, (m.jugador.transform.position - torreta._rotador.position).normalized) < 0.01f);
        Engine.StepSeconds(1.05f);
        // Another 1.05 s brings one more volley of two, for four in total.
        Assert.Equal(4, Cuantos("MisilEnemigo(Clone)"));
        float energia = m.jugador._Energia;
        Engine.StepSeconds(1.2f);
        Assert.Equal(2, Cuantos("Explosion(Clone)"));
        // Two hits of 50 take 2 * 45 from the player, because of the armour reduction also seen in
        // PruebasJugador, where 100 becomes 90.
        Assert.Equal(energia - 2 * 45, m.jugador._Energia, 0);

        // Con el jugador a menos de 20 m deja de disparar
        m.jugador.transform.position = new Vector3(0, 50, 85);
        // Missiles plus explosions stays the same when a missile turns into an explosion, so an
        // unchanged total over 2 s means no new launch.
        int lanzados = Cuantos("MisilEnemigo(Clone)") + Cuantos("Explosion(Clone)");
        Engine.StepSeconds(2);
        Assert.Equal(lanzados, Cuantos("MisilEnemigo(Clone)") + Cuantos("Explosion(Clone)"));

        // A hit of 2000 is meant to exceed the turret's health. One step later its animator is in
        // Muerte.
        torreta.RecibeDamage(2000, Vector3.zero);
        Engine.Step();
        Assert.True(torreta.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Muerte"));
    }

    [Fact]
    public void DronTerrestre()
    {
        Mundo m = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            m.jugador._mode = PlayerControl.ControlMode.NoControl;
            // A 500 x 2 x 500 floor gives the drone ground to walk on and to hit when it falls
            // after dying.
            Crear<BoxCollider>("Suelo").size = new Vector3(500, 2, 500);
            GameObject prefab = Engine.Prefab("DronTerrestre");
            prefab.layer = Mundo.CapaEnemigo;
            // Andar moves 2 units forward per second of root motion and follows the Andando bool.
            // MediaVuelta and Girar last 0.5 s and return to Idle, and Morir sinks 3 units in 1 s.
            prefab.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController().State("Idle")
                .State("Andar", 1, rootMotion: new Vector3(0, 0, 2)).State("MediaVuelta", 0.5f, "Idle").State("Girar", 0.5f, "Idle")
                .State("Disparar").State("Morir", 1, rootMotion: new Vector3(0, -3, 0))
                .OnBool("Andando", true, "Andar", "Idle").OnBool("Andando", false, "Idle", "Andar").OnTrigger("MediaVuelta", "MediaVuelta")
                .OnTrigger("Gira", "Girar").OnTrigger("Disparar", "Disparar").OnTrigger("Morir", "Morir");
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
            SphereCollider pies = prefab.AddComponent<SphereCollider>();
            pies.center = new Vector3(0, 1.6f, 0);
            prefab.AddComponent<Apuntable>()._offset = Vector3.up;
            DronTerrestre01 dron = prefab.AddComponent<DronTerrestre01>();
            dron._velocidadAtaque = 0.5f;
            // Attack speed 0.5 and a 40 m player distance, with the two cannons 1 unit either side
            // at height 2.
            dron._distanciaAlPlayer = 40;
            dron._canion1 = Mundo.Hijo("Canion1", prefab.transform, new Vector3(1, 2, 0));
            dron._canion2 = Mundo.Hijo("Canion2", prefab.transform, new Vector3(-1, 2, 0));
            dron._bala = Mundo.Proyectil<Bala>("BalaDron", 100, 1 << Mundo.CapaPlayer);
            dron._explosionMuerte = Engine.Prefab("ExplosionDron");
            InstanciarEnemigoTerrestre01 instanciador = Crear<InstanciarEnemigoTerrestre01>("Instanciador");
            instanciador._enemigo = dron;
            // One spawn point at z 100, with patrol points 10 m to either side of it.
            instanciador._posicionesDeInstanciacion = new[] { Mundo.Hijo("Posicion", null, new Vector3(0, 0, 100)) };
            instanciador._PatrullaA = Mundo.Hijo("PatrullaA", null, new Vector3(-10, 0, 100));
            instanciador._PatrullaB = Mundo.Hijo("PatrullaB", null, new Vector3(10, 0, 100));
        });
        DronTerrestre01 d = Engine.Objects("DronTerrestre(Clone)").Single().GetComponent<DronTerrestre01>();
        // Build already spawned exactly one drone, parented under its spawn point.
        Assert.Equal("Posicion", d.transform.parent.name);

        // Patrulla: anda hacia B, da media vuelta y vuelve hacia A
        Engine.StepSeconds(4);
        // After 4 s it is walking toward PatrullaB at x 10 but hasn't gone past it.
        Assert.InRange(d.transform.position.x, 4, 10);
        Engine.StepSeconds(4);
        // Four seconds later it has turned round: it is back below x 8 and faces -x.
        Assert.True(d.transform.position.x < 8 && d.transform.forward.x < -0.9f);

        // Con el jugador cerca se gira hacia el y dispara desde los dos cañones, hasta que pasa
        m.jugador.transform.position = new Vector3(0, 1, d.transform.position.z - 30);
        // HashSet.Add returns true only on first insertion, so Where(vistas.Add) yields each
        // bullet once, in the step it first appears.
        var vistas = new System.Collections.Generic.HashSet<GameObject>();
        var lados = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 120; i++)
        {
            Engine.Step();
            foreach (GameObject bala in Engine.Objects("BalaDron(Clone)").Where(vistas.Add))
            {
                // The bullet's x in the drone's local space is positive on one cannon's side and
                // negative on the other's.
                lados.Add(d.transform.InverseTransformPoint(bala.transform.position).x);
                Assert.True(bala.transform.forward.z < -0.8f);
            }
        }
        Assert.InRange(lados.Count, 2, 4);
        // Two to four bullets in 120 steps, the first two from opposite cannons (product of local
        // x below 0), all heading toward the player in -z.
        Assert.True(lados[0] * lados[1] < 0);
        // The player moves from 30 m in front to 10 m behind the drone. Bullets plus explosions
        // must then stay the same for 2 s.
        m.jugador.transform.position += Vector3.forward * 40;
        Engine.Step();
        int disparadas = Cuantos("BalaDron(Clone)") + Cuantos("Explosion(Clone)");
        Engine.StepSeconds(2);
        Assert.Equal(disparadas, Cuantos("BalaDron(Clone)") + Cuantos("Explosion(Clone)"));

        // Muere: collider fuera, enemigo contado, explosion; al tocar el suelo desaparece
        d.RecibeDamage(2000000, Vector3.zero);
        // Death happens in the same call, before any step: collider off, kill counter at 1, one
        // death explosion. Sinking onto the floor removes the drone within 1 s.
        Assert.False(d.GetComponent<Collider>().enabled);
        Assert.Equal(1, m.jugador._enemigosDestruidos);
        Assert.Equal(1, Cuantos("ExplosionDron(Clone)"));
        Engine.StepSeconds(1);
        Assert.False(d);
    }

    [Fact]
    public void DronesDeEntrenamiento()
    {
        Mundo m = null;
        DronEntrenamiento01Dinamico dinamico = null;
        DronEntrenamiento01Estatico estatico = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            m.jugador._mode = PlayerControl.ControlMode.NoControl;
            m.jugador._perdidaEnergia = 0;
            // Shots go through animation states with an InstanciaBala event, so the bullet spawns
            // from that event rather than directly from the trigger.
            dinamico = Dron<DronEntrenamiento01Dinamico>(new Vector3(0, 50, 100), new RuntimeAnimatorController().State("Idle")
                .State("DisparoRight", 0.2f, "Idle").Event("DisparoRight", 0.5f, "InstanciaBala").OnTrigger("DispararRight", "DisparoRight")
                .State("DisparoLeft", 0.2f, "Idle").Event("DisparoLeft", 0.5f, "InstanciaBala").OnTrigger("DispararLeft", "DisparoLeft"));
            // The dynamic drone moves within x -20..20 and y 40..60.
            dinamico._limiteHorizontal = new Vector2(-20, 20);
            dinamico._limiteVertical = new Vector2(40, 60);
            estatico = Dron<DronEntrenamiento01Estatico>(new Vector3(0, 50, 300), null);
            estatico._audioLaser = estatico.gameObject.AddComponent<AudioSource>();
            // The laser prefab starts with LaserDamage disabled, dealing 100 per second over a 30
            // m beam, and only hits the player layer.
            GameObject laser = Engine.Prefab("Laser");
            laser.AddComponent<MeshRenderer>();
            LaserDamage danio = laser.AddComponent<LaserDamage>();
            danio._layerMask = 1 << Mundo.CapaPlayer;
            danio._damagePerSec = 100;
            danio.GetComponent<F3DBeam>().beamLength = 30;
            danio.enabled = false;
            estatico._laser = laser;
        });
        Engine.StepSeconds(0.5f);
        // Before the player comes near, the dynamic drone hasn't moved.
        Assert.Equal(new Vector3(0, 50, 100), dinamico.transform.position);

        // El dinamico se despliega frente al jugador, se mueve y dispara por su evento de animacion
        m.jugador.transform.position = new Vector3(0, 50, 70);
        Engine.StepSeconds(3);
        // With the player at z 70, the drone settles at z 80, its _distanciaAlPlayer of 10 ahead
        // of the player, while moving sideways and firing 4 to 7 shots in 3 s.
        Assert.Equal(80, dinamico.transform.position.z, 1);
        Assert.NotEqual(0, dinamico.transform.position.x);
        Assert.InRange(Cuantos("BalaDron(Clone)") + Cuantos("Explosion(Clone)"), 4, 7);
        dinamico.RecibeDamage(1000, Vector3.zero);
        dinamico.RecibeDamage(1000, Vector3.zero);
        Engine.Step();
        // Height is read after one step so the next check measures the fall: more than 1 unit in 1
        // s. By then the central cannon is hidden and one death explosion exists.
        float altura = dinamico.transform.position.y;
        Engine.StepSeconds(1);
        Assert.True(dinamico.transform.position.y < altura - 1);
        Assert.False(dinamico._canionCentral.gameObject.activeSelf);
        Assert.Equal(1, Cuantos("ExplosionEntrenamiento(Clone)"));
        Engine.StepSeconds(4.5f);
        // The drone is gone 4.5 s later, counted as the player's only kill.
        Assert.False(dinamico);
        Assert.Equal(1, m.jugador._enemigosDestruidos);

        // El estatico apunta un laser por delante del jugador que se mueve, y lo enciende y apaga; muerto, ya no
        m.jugador.transform.position = new Vector3(0, 50, 291);
        // The player is 9 m in front of the static drone at z 300.
        Engine.StepSeconds(1.9f);
        // The player is nudged right 0.01 per step until a laser appears as a child of the central
        // cannon, so the drone aims at a moving player.
        for (; estatico._canionCentral.childCount == 0; Engine.Step()) m.jugador.transform.position += Vector3.right * 0.01f;
        // forward.x * 9 approximates where the aim crosses the player's depth 9 m away. Being more
        // than 0.2 right of the player means the drone leads the target.
        Assert.True(estatico._canionCentral.forward.x * 9 > m.jugador.transform.position.x + 0.2f);
        LaserDamage rayo = estatico._canionCentral.GetComponentInChildren<LaserDamage>();
        // The laser starts off, is on and costs the player more than 30 energy after 1.1 s, and is
        // off again 0.5 s later.
        Assert.False(rayo.enabled);
        float energia = m.jugador._Energia;
        Engine.StepSeconds(1.1f);
        Assert.True(rayo.enabled);
        Assert.True(m.jugador._Energia < energia - 30);
        Engine.StepSeconds(0.5f);
        Assert.False(rayo.enabled);
        estatico.RecibeDamage(1000, Vector3.zero);
        Engine.StepSeconds(1);
        // Once the drone has taken 1000 damage, its laser stays off.
        Assert.False(rayo.enabled);

        // Una vez pasado, desaparece
        m.jugador.transform.position = new Vector3(0, 50, 310);
        // The player is now 10 m past the drone, which is removed within 1.1 s.
        Engine.StepSeconds(1.1f);
        Assert.False(estatico);
    }

    /// <summary>
    /// Builds a training drone of type T on the enemy layer, with the given animator controller
    /// (null for the static one), a box collider and Apuntable, 100 health, a 10 m player distance,
    /// attack speed 0.5, a bullet prefab aimed at the player layer, right and left cannons 1 unit
    /// either side, a centred central cannon and a death-explosion prefab. Callers set whatever is
    /// specific to T.
    /// </summary>
    static T Dron<T>(Vector3 posicion, RuntimeAnimatorController controlador) where T : DronEntrenamiento01
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.layer = Mundo.CapaEnemigo;
        go.transform.position = posicion;
        go.AddComponent<Animator>().runtimeAnimatorController = controlador;
        go.AddComponent<BoxCollider>();
        go.AddComponent<Apuntable>();
        T dron = go.AddComponent<T>();
        dron._audioSourceExplosion = go.AddComponent<AudioSource>();
        dron._vida = 100;
        dron._distanciaAlPlayer = 10;
        dron._velocidadAtaque = 0.5f;
        dron._bala = Mundo.Proyectil<Bala>("BalaDron", 100, 1 << Mundo.CapaPlayer);
        dron._canionRight = Mundo.Hijo("CanionRight", go.transform, new Vector3(1, 0, 0));
        dron._canionLeft = Mundo.Hijo("CanionLeft", go.transform, new Vector3(-1, 0, 0));
        dron._canionCentral = Mundo.Hijo("CanionCentral", go.transform, Vector3.zero);
        dron._explosionMuerte = Engine.Prefab("ExplosionEntrenamiento");
        return dron;
    }
}
