/*
 * Tests flying and dying with the player in the scene built by Mundo.Crear. Volar moves one
 * PlayerControl through acceleration, energy drain, braking, head-tilt steering, fog height,
 * combat mode, pending mode changes, Q/E turning and the Frenazo zone. Each block depends on the
 * position and mode the previous one left. PruebasMuerte checks what a death saves to PlayerPrefs
 * and the leaderboards, and what the results screen then shows. It also checks that in the
 * tutorial a death resets the mission instead of loading "Muerte".
 */
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

public class PruebasVuelo : PruebaMotor
{
    /// <summary>
    /// Builds a 20 by 20 by 1 trigger box at the given position with a T on it, so the player
    /// crosses it by flying through.
    /// </summary>
    static T Zona<T>(string nombre, Vector3 posicion) where T : MonoBehaviour
    {
        BoxCollider caja = Crear<BoxCollider>(nombre);
        caja.isTrigger = true;
        caja.size = new Vector3(20, 20, 1);
        caja.transform.position = posicion;
        return caja.gameObject.AddComponent<T>();
    }

    [Fact]
    public void Volar()
    {
        PlayerPrefs.SetInt("ARMOR_1EnergyLvl", 1);
        PlayerPrefs.SetInt("ARMOR_1ShieldLvl", 1);
        Mundo m = null;
        CambiadorModo aCombate = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            aCombate = Zona<CambiadorModo>("ACombate", new Vector3(0, 50, 200));
            aCombate._modo = PlayerControl.ControlMode.Combate;
            Zona<Frenazo>("Frenazo", new Vector3(0, 50, 1000));
        });
        PlayerControl p = m.jugador;
        Engine.Step();
        // Energy and shield upgrades at level 1 are expected to give 800 energy and 0.2 armour.
        Assert.Equal(800, p._Energia, 0);
        Assert.Equal(0.2f, p._armadura);

        // Acelera sola hasta la velocidad maxima y pierde _perdidaEnergia por segundo
        Engine.StepSeconds(3);
        // 72 * 0.278 is about 20 units per second, so after 3 s the player is about 40 along z.
        Assert.Equal(72 * 0.278f, p._velocidadVuelo, 2);
        Assert.InRange(p.transform.position.z, 38, 42);
        int z = (int)p.transform.position.z;
        // The counter shows z cut down to a multiple of ten: 39 shows "30" and 41 shows "40".
        Assert.Equal((z - z % 10).ToString(), p._textoEnergizadores.text);
        // 30 energy lost in 3 s is 10 per second in flight mode.
        Assert.Equal(770, p._Energia, 0);
        Assert.Equal(770f / 800f, m.triangulo._porcentajeVida, 2);

        // Frena con S
        Engine.PressKey(KeyCode.S);
        Engine.StepSeconds(1);
        Engine.ReleaseKey(KeyCode.S);
        Assert.InRange(p._velocidadVuelo, 9, 11);

        // Gira inclinando la cabeza
        float x = p.transform.position.x;
        m.ojos.localEulerAngles = new Vector3(0, 0, 20);
        Engine.StepSeconds(1);
        Assert.True(p.transform.position.x < x - 2);
        m.ojos.localEulerAngles = Vector3.zero;

        // Cerca de la altura maxima de la niebla pierde mas energia
        float energia = p._Energia;
        // A ceiling 5 units above the player raises the loss to 200-300 in one second, against 10
        // normally.
        m.niebla._AlturaMax = p.transform.position.y + 5;
        Engine.StepSeconds(1);
        Assert.InRange(energia - p._Energia, 200, 300);
        m.niebla._AlturaMax = 1000;

        // Al cruzar el CambiadorModo pasa a combate: velocidad de combate, mitad de perdida, HUD de combate; mirando arriba sube
        p.transform.position = new Vector3(0, 50, 190);
        Engine.StepSeconds(2);
        Assert.Equal(PlayerControl.ControlMode.Combate, p.GetModo());
        Assert.True(m.hud._HUDCombate.activeSelf);
        Assert.False(m.hud._HUDVuelo.activeSelf);
        energia = p._Energia;
        z = (int)p.transform.position.z;
        float y = p.transform.position.y;
        m.ojos.localEulerAngles = new Vector3(-30, 0, 0);
        Engine.StepSeconds(1);
        // In combat, 5 energy per second is lost, half the flight rate, and the player covers
        // about 10 units per second.
        Assert.Equal(5, energia - p._Energia, 1);
        Assert.InRange(p.transform.position.z - z, 9, 11);
        // A pitch of -30 degrees on the eyes raises the player 0.3 to 1 units in a second.
        Assert.InRange(p.transform.position.y - y, 0.3f, 1);
        z = (int)p.transform.position.z;
        Engine.PressKey(KeyCode.Z);
        Engine.StepSeconds(1);
        Engine.ReleaseKey(KeyCode.Z);
        // Holding Z cuts forward movement to 1-3 units in a second.
        Assert.InRange(p.transform.position.z - z, 1, 3);

        // Sin control: queda flotando y entra en el modo pendiente cuando la cabeza mira al frente
        p.CambiarModo(PlayerControl.ControlMode.NoControl);
        // Vuelo asked for in NoControl is kept pending and no energy is lost meanwhile. A head yaw
        // of 90 keeps it waiting, and a yaw of 5 lets it take effect.
        p.CambiarModo(PlayerControl.ControlMode.Vuelo);
        m.ojos.localEulerAngles = new Vector3(0, 90, 0);
        energia = p._Energia;
        Engine.StepSeconds(1);
        Assert.Equal(PlayerControl.ControlMode.NoControl, p.GetModo());
        Assert.Equal(energia, p._Energia);
        m.ojos.localEulerAngles = new Vector3(0, 5, 0);
        Engine.Step();
        Assert.Equal(PlayerControl.ControlMode.Vuelo, p.GetModo());
        Assert.True(m.hud._HUDVuelo.activeSelf);

        // Q y E giran el cuerpo
        Engine.PressKey(KeyCode.E);
        Engine.Step();
        // One frame of E turns the body 45 degrees.
        Assert.Equal(45, p.transform.eulerAngles.y, 1);
        Engine.ReleaseKey(KeyCode.E);

        // El Frenazo termina la aceleracion automatica
        p.transform.eulerAngles = Vector3.zero;
        // The Frenazo sits at z 1000, so starting at 997 facing forward, the player crosses it
        // within a second.
        p.transform.position = new Vector3(0, 50, 997);
        Engine.StepSeconds(1);
        Assert.False(p._modoAceleracionAuto);
        float velocidad = p._velocidadVuelo;
        Engine.StepSeconds(1);
        Assert.True(p._velocidadVuelo < velocidad);
    }
}

public class PruebasMuerte : PruebaMotor
{
    [Fact]
    public void MorirYGuardarElRecord()
    {
        PruebasServicios.Jugar("bob", 5000);
        PruebasServicios.Jugar("ana", 10);
        PlayerPrefs.SetString("UserID", "gana");
        PlayerPrefs.SetInt("totalEnergizers", 10);
        PlayerPrefs.SetFloat("Mision1TotalDistance", 100);
        PlayerPrefs.SetFloat("Mision1Distance", 20);
        PlayerPrefs.SetInt("Mision1DistanceRank", 3);
        EscenaMuerte escena = null;
        Engine.RegisterScene("Muerte", () => escena = PruebasResultados.Pantalla());
        Mundo m = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            MejoraArmaduraMonedas mejora = new GameObject("MejoraEnergia1").AddComponent<MejoraArmaduraMonedas>();
            mejora.transform.parent = m.armadura.transform;
            mejora._monedasObjetivo = 2;
            m.armadura._mejorasEnergy = new IMejoraArmadura[] { mejora };
        });
        PlayerControl p = m.jugador;
        Engine.StepSeconds(2);
        // Two coins meet the upgrade's target of 2, and energy 5 runs out within the next second.
        p.SumarMoneda();
        p.SumarMoneda();
        p._Energia = 5;
        Engine.StepSeconds(1);

        Assert.NotNull(escena);
        Assert.Equal("Muerte", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // p compares false as a destroyed object, yet its fields still read NoControl and 500
        // energy.
        Assert.False(p);
        Assert.Equal(PlayerControl.ControlMode.NoControl, p._mode);
        Assert.Equal(500, p._Energia);
        float z = p.transform.position.z;
        // 10 saved plus 2 coins gives 12, and this game's z is added to the saved total distance
        // of 100.
        Assert.Equal(12, PlayerPrefs.GetInt("totalEnergizers"));
        Assert.Equal(100 + z, PlayerPrefs.GetFloat("Mision1TotalDistance"), 2);
        Assert.Equal(2, PlayerPrefs.GetInt("Mision1Energizers"));
        Assert.Equal(z, PlayerPrefs.GetFloat("Mision1Distance"));
        Assert.Equal(1, PlayerPrefs.GetInt("ARMOR_1EnergyLvl"));
        // Only the energy upgrade was won; index 1 matches energy in the shield, energy, weapon
        // order.
        Assert.Equal(new[] { false, true, false }, Muerte.instance._mejorasConseguidas);
        Assert.Equal(z, Muerte.instance._distanciaRecorrida);
        Assert.True(Muerte.instance);
        (string evento, var valores) = Engine.AnalyticsEvents[0];
        Assert.Equal("Muerte2", evento);
        // The analytics event carries this game's coins.
        Assert.Equal(2, valores["coins"]);

        // Con sesion iniciada: la mejora, el record y el rank mejor de la leaderboard, con las puntuaciones dadas
        Engine.StepSeconds(2.5f);
        Assert.Equal("energy", PruebasResultados.Mostrado(escena));
        Engine.StepSeconds(2.5f);
        Assert.Equal("new record", PruebasResultados.Mostrado(escena));
        Engine.StepSeconds(3);
        // ana's rank improves from the saved 3 to 2, behind bob's 5000.
        Assert.Equal("new rank", PruebasResultados.Mostrado(escena));
        Assert.Equal("2", escena._rank.text);
        Assert.True(escena._rank.transform.localScale.x > 1.4f);
        Assert.Equal(2, PlayerPrefs.GetInt("Mision1DistanceRank"));
        List<long> puntos = new List<long>();
        foreach (string tabla in new[] { "YOUR_DISTANCE_LEADERBOARD_ID", "YOUR_TOTAL_DISTANCE_LEADERBOARD_ID", "YOUR_COINS_LEADERBOARD_ID" })
            PlayGamesPlatform.Instance.LoadScores(tabla, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Social, LeaderboardTimeSpan.AllTime, d => puntos.Add(d.Scores[0].value));
        Engine.Step();
        // The three leaderboards receive z, 100 + z and the 12 total coins, with the distances
        // converted to int.
        Assert.Equal(new long[] { System.Convert.ToInt32(z), System.Convert.ToInt32(100 + z), 12 }, puntos);

        // La partida queda guardada: otro arranque la lee de disco
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("UserID", "gana");
        new GameData().LoadGame();
        Assert.Equal(12, PlayerPrefs.GetInt("totalEnergizers"));
        Assert.Equal(100 + z, PlayerPrefs.GetFloat("Mision1TotalDistance"), 2);
    }

    [Fact]
    public void EnElTutorialMorirHaceFracasarLaMision()
    {
        Mundo m = null;
        CuentaAtras mision = null;
        Engine.RegisterScene("Muerte", () => { });
        Engine.Build(() =>
        {
            m = Mundo.Crear(tutorial: true);
            m.CrearInstructor();
            mision = m.CrearMision<CuentaAtras>("Mision", new Vector3(0, 50, -20));
            mision._playAutomatically = true;
        });
        PlayerControl p = m.jugador;
        Engine.StepSeconds(1);
        Assert.Equal(mision, p._misionActual);
        p._Energia = 1;
        Engine.StepSeconds(1);

        // In the tutorial no scene is loaded. The player stays alive with 1000 energy and no
        // control, put back at the mission's start point, with the failure text shown.
        Assert.Equal("", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(p);
        Assert.Equal(1000, p._Energia);
        Assert.Equal(PlayerControl.ControlMode.NoControl, p.GetModo());
        Assert.True(Vector3.Distance(new Vector3(0, 50, -20), p.transform.position) < 0.1f);
        Assert.True(mision._fracasoTexto.enabled);
    }
}
