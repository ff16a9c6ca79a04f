/*
 * Tests the player's own systems: suit, neck, shoulder, jetpack panning, the fog plane and
 * invisible walls all following the head; damage from hits, lasers and collisions; energy pickups
 * with a magnet; and fog zones. Each test builds a world with Mundo.Crear plus extra objects from
 * Crear and Caja. It then sets head rotation, player position or mode, steps simulated time, and
 * checks transforms, energy, counters or the active scene.
 */
using UnityEngine;
using Xunit;

public class PruebasJugador : PruebaMotor
{
    /// <summary>
    /// The ceiling box and the ParedInvisible mask both use this layer, so the ceiling is the only
    /// collider the walls react to.
    /// </summary>
    const int CapaPared = 11;

    /// <summary>
    /// Creates a GameObject with a BoxCollider of the given size at a world position, as a trigger
    /// when asked.
    /// </summary>
    static BoxCollider Caja(string nombre, Vector3 posicion, Vector3 tamano, bool trigger = false)
    {
        BoxCollider caja = Crear<BoxCollider>(nombre);
        caja.transform.position = posicion;
        caja.size = tamano;
        caja.isTrigger = trigger;
        return caja;
    }

    [Fact]
    public void TrajeYHudSiguenLaCabeza()
    {
        Mundo m = null;
        RotacionCuello cuello = null;
        GiraHombro hombro = null;
        JetpackAudio jetpack = null;
        Niebla niebla = null;
        ParedInvisible paredes = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            m.jugador._mode = PlayerControl.ControlMode.Combate;
            cuello = Crear<RotacionCuello>("Cuello", m.traje.transform);
            cuello._ojos = m.ojos;
            hombro = Crear<GiraHombro>("Hombro", m.traje.transform);
            hombro._target = Crear<Transform>("Mano", m.traje.transform);
            hombro._target.localPosition = new Vector3(0, 0, 1);
            hombro._angleOffset = new Vector3(0, 0, 10);
            // The jetpack's AudioSource is on the same object, and its pan is read back in the
            // asserts.
            jetpack = Crear<JetpackAudio>("Jetpack", m.jugador.transform);
            jetpack.gameObject.AddComponent<AudioSource>();
            jetpack._cameraTracker = m.ojos;
            niebla = Crear<Niebla>("PlanoNiebla");
            niebla.transform.position = new Vector3(0, 0, 100);
            niebla.cameraController = m.ojos.GetComponent<Camera>();
            paredes = Crear<ParedInvisible>("Paredes", m.jugador.transform);
            paredes._layerMask = 1 << CapaPared;
            // Three wall renderers, each with its own material, so each can be shown or hidden on
            // its own.
            paredes._paredes = new Renderer[3];
            for (int i = 0; i < 3; i++)
            {
                paredes._paredes[i] = Crear<MeshRenderer>("Pared" + i);
                paredes._paredes[i].sharedMaterial = new Material("Pared");
            }
            // The 1-unit-thick ceiling at y 54 has its underside at 53.5, the height the first
            // wall is expected to snap to.
            Caja("Techo", new Vector3(0, 54, 0), new Vector3(50, 1, 500)).gameObject.layer = CapaPared;
        });
        Engine.Step();
        m.ojos.localEulerAngles = new Vector3(10, 30, 20);
        Engine.StepSeconds(0.5f);

        // Half a second after the eyes turn to (10, 30, 20), the suit copies their rotation
        // exactly and the shoulder points at its target.
        Assert.Equal(m.ojos.eulerAngles, m.traje.transform.eulerAngles);
        Assert.Equal(new Vector3(30, 340, 350), cuello.transform.localEulerAngles);
        Assert.True(Vector3.Distance(hombro.transform.forward, (hombro._target.position - hombro.transform.position).normalized) < 0.01f);
        // Pan follows head yaw over 90: 30 / 90 = 0.333.
        Assert.Equal(30f / 90f, jetpack.GetComponent<AudioSource>().panStereo, 3);
        // The fog plane keeps 100 units ahead of the eyes in z.
        Assert.Equal(100, niebla.transform.position.z - m.ojos.position.z, 2);
        // Only the first wall is used, for the ceiling. The other two stay hidden.
        Assert.True(paredes._paredes[0].enabled);
        Assert.Equal(53.5f, paredes._paredes[0].transform.position.y, 2);
        Assert.False(paredes._paredes[1].enabled);
        Assert.False(paredes._paredes[2].enabled);

        // Yaw 330 counts as -30, giving a pan of -30 / 90. In Vuelo mode the flight direction
        // lines up with the suit's forward.
        m.ojos.localEulerAngles = new Vector3(0, 330, 0);
        m.jugador.CambiarModo(PlayerControl.ControlMode.Vuelo);
        Engine.Step(2);
        Assert.Equal(-30f / 90f, jetpack.GetComponent<AudioSource>().panStereo, 3);
        Assert.True(Vector3.Distance(m.jugador._direccion, m.traje.transform.forward) < 0.02f);
    }

    [Fact]
    public void RecibirDanio()
    {
        Mundo m = null;
        LaserDamage laser = null;
        // An empty Muerte scene is registered so loading it on death is possible and can be
        // checked.
        Engine.RegisterScene("Muerte", () => { });
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            m.jugador._mode = PlayerControl.ControlMode.NoControl;
            laser = Crear<LaserDamage>("Laser");
            laser.gameObject.AddComponent<MeshRenderer>();
            laser.GetComponent<F3DBeam>().beamLength = 20;
            laser._layerMask = 1 << Mundo.CapaPlayer;
            laser._damagePerSec = 100;
            laser._laserDamageMaterial = new Material("Danio");
            laser._laserNoDamageMaterial = new Material("SinDanio");
            // The laser starts 60 up pointing down with a 20 m beam. It is disabled and away from
            // the player.
            laser.transform.position = new Vector3(0, 60, 0);
            laser.transform.forward = Vector3.down;
            laser.enabled = false;
        });
        PlayerControl p = m.jugador;
        Engine.Step();
        // The impact marker stays hidden until a hit.
        Renderer marca = m.impacto.GetComponent<Renderer>();
        Assert.False(marca.enabled);

        // El daño menos la parte de la armadura, con la marca en el punto de impacto
        float energia = p._Energia;
        // A hit of 100 costs 90, the rest going to armour, and shows the marker exactly at the hit
        // point for under a second.
        p.RecibeDamage(100, new Vector3(1, 50, 3));
        Assert.Equal(energia - 90, p._Energia, 2);
        Assert.True(marca.enabled);
        Assert.Equal(new Vector3(1, 50, 3), m.impacto.transform.position);
        Engine.StepSeconds(1);
        Assert.False(marca.enabled);
        // While invulnerable, a hit changes no energy and shows no marker. The flag is cleared
        // again for the rest of the test.
        p._invulnerable = true;
        energia = p._Energia;
        p.RecibeDamage(100, Vector3.zero);
        Assert.Equal(energia, p._Energia, 2);
        Assert.False(marca.enabled);
        p._invulnerable = false;

        // El laser encendido sobre el jugador quita _damagePerSec por segundo
        laser.transform.position = p.transform.position + Vector3.up * 10;
        // The beam from 10 above reaches the player within its 20 m. Enabled, it uses the Danio
        // material and costs 100 per second less armour, so 90 in 1 s. Disabled, it switches to
        // SinDanio.
        laser.enabled = true;
        Assert.Equal("Danio", laser.GetComponent<Renderer>().material.name);
        energia = p._Energia;
        Engine.StepSeconds(1);
        Assert.Equal(energia - 90, p._Energia, 0);
        laser.enabled = false;
        Assert.Equal("SinDanio", laser.GetComponent<Renderer>().material.name);

        // Chocar contra algo solido hace daño en combate; a toda velocidad en vuelo, mata
        Engine.Build(() => Caja("Muro", p.transform.position + new Vector3(0, 0, 1.5f), new Vector3(50, 50, 1)));
        // A wall 1.5 m ahead costs 40 to 95 energy within 0.2 s in Combate.
        p._mode = PlayerControl.ControlMode.Combate;
        energia = p._Energia;
        Engine.StepSeconds(0.2f);
        Assert.InRange(energia - p._Energia, 40, 95);
        // From z -200, 12 s of Vuelo is long enough for the flight to reach the wall and kill the
        // player, which loads Muerte.
        p.transform.position = new Vector3(0, 50, -200);
        p.CambiarModo(PlayerControl.ControlMode.Vuelo);
        Engine.StepSeconds(12);
        Assert.Equal("Muerte", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Energizadores()
    {
        Mundo m = null;
        Energizador cerca = null, lejos = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            // The magnet is an 8 m trigger on CapaMagnetismo under the player. It starts inactive.
            SphereCollider iman = Crear<SphereCollider>("Iman", m.jugador.transform);
            iman.transform.localPosition = Vector3.zero;
            iman.gameObject.layer = Mundo.CapaMagnetismo;
            iman.isTrigger = true;
            iman.radius = 8;
            iman.gameObject.SetActive(false);
            // 18 km/h is 5 m/s, so 3 s covers about 15 m, past the first pickup at z 10.
            m.jugador._velocidadMaxKMH = 18;
            GameObject fx = Engine.Prefab("FX");
            foreach (Vector3 pos in new[] { new Vector3(0, 50, 10), new Vector3(6, 50, 60) })
            {
                SphereCollider esfera = Crear<SphereCollider>("Energizador");
                esfera.isTrigger = true;
                esfera.transform.position = pos;
                esfera.gameObject.AddComponent<MeshRenderer>();
                Energizador e = esfera.gameObject.AddComponent<Energizador>();
                e._FX = fx;
                e._cantidadEnergia = 100;
                if (cerca == null) cerca = e; else lejos = e;
            }
        });
        PlayerControl p = m.jugador;
        Engine.Step();
        // Energy is set to 450 so that 100 more would overshoot. The assert expects it to end
        // between 480 and 500, so the gain stops at 500.
        p._Energia = 450;
        Engine.StepSeconds(3);

        Assert.Equal(1, p._cantidadMonedas);
        Assert.InRange(p._Energia, 500 - 20, 500);
        // The picked-up pickup hides its renderer, and its FX clone goes under the player.
        Assert.False(cerca.GetComponent<Renderer>().enabled);
        Assert.NotNull(p.transform.Find("FX(Clone)"));

        // El iman lo atrae aunque el jugador no pase por encima
        p.transform.Find("Iman").gameObject.SetActive(true);
        // The second pickup is 6 m to the side, outside the player's straight path but within the
        // 8 m magnet, so only the magnet can collect it.
        Engine.StepSeconds(10);
        Assert.Equal(2, p._cantidadMonedas);
        Assert.False(lejos);
    }

    [Fact]
    public void Niebla()
    {
        Mundo m = null;
        ModificarFogTiempo zona = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            // A 50 x 50 x 1 trigger at z 5 sets new fog targets, reached over 2 s.
            zona = Caja("ZonaNiebla", new Vector3(0, 50, 5), new Vector3(50, 50, 1), true).gameObject.AddComponent<ModificarFogTiempo>();
            zona._FogStart = 20;
            zona._FogEnd = 60;
            zona._AlturaMin = -100;
            zona._AlturaMax = 55;
            zona._tiempoCambio = 2;
        });
        m.niebla._FogStart = 10;
        Engine.StepSeconds(1.5f);
        // Halfway through the change, FogStart has moved only part of the way from 10 toward 20.
        Assert.InRange(m.niebla._FogStart, 12, 18);
        float energia = m.jugador._Energia;
        Engine.StepSeconds(2);
        // After 3.5 s in total, all three targets are reached.
        Assert.Equal(20, m.niebla._FogStart, 1);
        Assert.Equal(60, m.niebla._FogEnd, 1);
        Assert.Equal(55, m.niebla._AlturaMax, 1);

        // Volando cerca de la nueva altura maxima pierde mas energia
        energia = m.jugador._Energia;
        // Near the new maximum height of 55, the player loses more than 100 energy per second.
        Engine.StepSeconds(1);
        Assert.True(energia - m.jugador._Energia > 100);
        // ReiniciarFog restores the initial fog values: AlturaMax 1000, and FogStart 10 as set
        // before the zone.
        m.niebla.ReiniciarFog();
        Assert.Equal(1000, m.niebla._AlturaMax);
        Assert.Equal(10, m.niebla._FogStart);
    }
}
