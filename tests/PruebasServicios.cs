/*
 * Tests leaderboard display and sign-in handling. Jugar signs a user in to the engine's Play Games
 * service and reports a distance score and a total three times as large. These scores seed the
 * leaderboards that ManagerLeaderBoard loads into six LeaderboardEntryListGO lists, and that
 * ManagerPlatform reads on sign-in. PestanasYLeaderboards covers row formatting, the rank saved
 * for the user, and the mission and leaderboard tab buttons. SesionYPartidaGuardada covers how
 * saved data follows the signed-in user.
 */
using System.Linq;
using UnityEngine;
using VRStandardAssets.Utils;
using Xunit;

public class PruebasServicios : PruebaMotor
{
    internal static void Jugar(string usuario, long distancia)
    {
        Engine.SetPlayGamesUser(usuario);
        Social.localUser.Authenticate(ok => { });
        Social.ReportScore(distancia, "YOUR_DISTANCE_LEADERBOARD_ID", ok => { });
        // The total leaderboard gets three times the distance, so bob's 800 shows there as 2,400.
        Social.ReportScore(distancia * 3, "YOUR_TOTAL_DISTANCE_LEADERBOARD_ID", ok => { });
    }

    static string[] Filas(LeaderboardEntryListGO lista)
    {
        // Each row is read as "rank name score" from the entry's three texts, in child order.
        return lista.GetComponentsInChildren<LeaderboardEntryGO>().Select(e => e._rank.text + " " + e._name.text + " " + e._score.text).ToArray();
    }

    [Fact]
    public void PestanasYLeaderboards()
    {
        Jugar("bob", 800);
        Jugar("carlos_el_del_nombre_largo", 300);
        Jugar("ana", 500);
        // "gana" is the UserID that SesionYPartidaGuardada expects once ana signs in, so ana is
        // the local user here.
        PlayerPrefs.SetString("UserID", "gana");
        ManagerLeaderBoard leaderboards = null;
        LeaderboardEntryListGO[] listas = null;
        BotonMision[] pestanas = null;
        BotonLeaderboard[] botones = null;
        Engine.Build(() =>
        {
            LeaderboardEntryGO entrada = Engine.Prefab("Entrada").AddComponent<LeaderboardEntryGO>();
            entrada._rank = Crear<TextMesh>("Rank", entrada.transform);
            entrada._name = Crear<TextMesh>("Name", entrada.transform);
            entrada._score = Crear<TextMesh>("Score", entrada.transform);
            leaderboards = Crear<ManagerLeaderBoard>("Leaderboards");
            listas = Enumerable.Range(0, 6).Select(i => Crear<LeaderboardEntryListGO>("Lista" + i)).ToArray();
            foreach (LeaderboardEntryListGO l in listas) l._LeaderboardEntryGO = entrada;
            // Only the user-centred distance list stores its rank, under the key the results
            // screen reads.
            listas[2]._rankPlayerPref = "Mision1DistanceRank";
            leaderboards._lbTopDistance = listas[0];
            leaderboards._lbFriendDistance = listas[1];
            leaderboards._lbUserDistance = listas[2];
            leaderboards._lbTopTotalDistance = listas[3];
            leaderboards._lbFriendTotalDistance = listas[4];
            leaderboards._lbUserTotalDistance = listas[5];
            ManagerMisiones misiones = Crear<ManagerMisiones>("Misiones");
            ManagerGrupoBotones grupo = Crear<ManagerGrupoBotones>("Grupo");
            misiones._managerLeaderboard = leaderboards;
            // Two missions exist and mission 1 starts active, so its leaderboards load at start.
            misiones._misionExistenteMax = 2;
            misiones._indiceMisionActiva = 1;
            misiones._menusMision = new[] { new GameObject("Menu0"), new GameObject("Menu1") };
            pestanas = new[] { 0, 1 }.Select(i => Crear<BotonMision>("Pestana" + i)).ToArray();
            botones = new[] { 0, 1 }.Select(i => Crear<BotonLeaderboard>("Boton" + i)).ToArray();
            for (int i = 0; i < 2; i++)
            {
                pestanas[i]._indiceMision = i;
                pestanas[i]._managerMisiones = misiones;
                pestanas[i].gameObject.AddComponent<MeshRenderer>();
                pestanas[i]._interactiveItems = pestanas[i].gameObject.AddComponent<VRInteractiveItem>();
                pestanas[i]._OnMaterial = botones[i]._onMaterial = new Material("On");
                pestanas[i]._OffMaterial = botones[i]._offMaterial = new Material("Off");
                botones[i]._indiceBoton = i;
                botones[i]._grupoBotones = grupo;
                botones[i].gameObject.AddComponent<MeshRenderer>();
                botones[i]._interactiveItems = botones[i].gameObject.AddComponent<VRInteractiveItem>();
                botones[i]._myLeaderboard = new GameObject("Leaderboard" + i);
            }
            misiones._botonesMision = pestanas;
            grupo._botones = botones;
        });
        Engine.StepSeconds(1.5f);
        // Rows are sorted by score, highest first. Names are uppercased, and a name over 12
        // characters is cut to its first 12 followed by " · · · ".
        Assert.Equal(new[] { "1 BOB 800", "2 ANA 500", "3 CARLOS_EL_DE · · · 300" }, Filas(listas[0]));
        // The friends list holds only ANA, the local user.
        Assert.Equal(new[] { "2 ANA 500" }, Filas(listas[1]));
        Assert.Equal(3, Filas(listas[2]).Length);
        Assert.Equal("1 BOB 2,400", Filas(listas[3])[0]);
        // ana's rank of 2 in the user-centred list is saved to Mision1DistanceRank.
        Assert.Equal(2, PlayerPrefs.GetInt("Mision1DistanceRank"));

        // Una pestaña sin leaderboards las vacia; la de la mision 1 las vuelve a cargar
        pestanas[0]._interactiveItems.Click();
        Engine.Step();
        // Clicking tab 0 disables its events, gives it the On material (checked by name prefix
        // only), shows menu 0 and hides menu 1. Mission 0 has no leaderboards, so all six lists
        // are emptied.
        Assert.True(pestanas[0]._interactiveItems._disabledEvents);
        Assert.StartsWith("On", pestanas[0].GetComponent<Renderer>().material.name);
        Assert.True(!pestanas[1]._managerMisiones._menusMision[1].activeSelf && pestanas[1]._managerMisiones._menusMision[0].activeSelf);
        Assert.All(listas, l => Assert.Equal(0, l.transform.childCount));
        pestanas[1]._interactiveItems.Click();
        // Clicking tab 1 is expected to reload the lists within 1.5 s.
        Engine.StepSeconds(1.5f);
        Assert.Equal(3, Filas(listas[0]).Length);
        Assert.Single(Filas(listas[4]));

        // Las pestañas de leaderboard
        botones[1]._interactiveItems.Click();
        // A leaderboard button click takes effect without a frame step. The group records index 1,
        // only that button's leaderboard is shown, button 0 turns Off and button 1's events are
        // disabled.
        Assert.Equal(1, botones[1]._grupoBotones._indiceBotonActivo);
        Assert.True(botones[1]._myLeaderboard.activeSelf && !botones[0]._myLeaderboard.activeSelf);
        Assert.Equal("Off", botones[0].GetComponent<Renderer>().material.name);
        Assert.True(botones[1]._interactiveItems._disabledEvents);
    }

    [Fact]
    public void SesionYPartidaGuardada()
    {
        // Each call builds a fresh ManagerPlatform, which signs in whatever user is set at that
        // moment.
        System.Action iniciar = () => Engine.Build(() => Crear<ManagerPlatform>("Platform"));
        // Una partida: el record que se informa, y la escena "Muerte" que muestra su rank
        System.Action<int, float> morir = (monedas, distancia) =>
        {
            // morir loads Muerte directly through SceneManager, unlike Partida in
            // PruebasResultados.
            Muerte.instance.ActualizarRecord(monedas, distancia, 1);
            Muerte.instance._mejorasConseguidas = new bool[3];
            UnityEngine.SceneManagement.SceneManager.LoadScene("Muerte");
            Engine.Step(2);
        };
        Engine.RegisterScene("Muerte", () => PruebasResultados.Pantalla());
        Engine.Build(() => Crear<SingletonEntreEscenas>("SingletonEntreEscenas").gameObject.AddComponent<Muerte>());
        iniciar();
        Engine.StepSeconds(0.5f);
        // With no user set, sign-in saves no UserID.
        Assert.False(PlayerPrefs.HasKey("UserID"));

        // El primer usuario se guarda; su partida y su rank
        Engine.SetPlayGamesUser("bob");
        iniciar();
        Engine.StepSeconds(0.5f);
        Assert.Equal("bob", PlayerPrefs.GetString("PlayerName"));
        morir(2, 800);
        // bob's 800 is the only score, so his rank is 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Mision1DistanceRank"));

        // Otro usuario borra los datos locales y carga los suyos
        Engine.SetPlayGamesUser("ana");
        iniciar();
        Engine.StepSeconds(0.5f);
        Assert.Equal("gana", PlayerPrefs.GetString("UserID"));
        // Sign-in by a different user deletes the local data, so bob's totalEnergizers is gone.
        Assert.False(PlayerPrefs.HasKey("totalEnergizers"));
        morir(1, 500);
        // ana's 500 is below bob's 800, so her rank is 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Mision1DistanceRank"));

        Engine.SetPlayGamesUser("bob");
        iniciar();
        Engine.StepSeconds(0.5f);
        // bob's totals come back from his one game: 2 coins, and 800 under both distance keys.
        Assert.Equal(2, PlayerPrefs.GetInt("totalEnergizers"));
        Assert.Equal(800, PlayerPrefs.GetFloat("Mision1Distance"));
        Assert.Equal(800, PlayerPrefs.GetFloat("Mision1TotalDistance"));

        // Un inicio de sesion fallido no cambia nada
        Engine.SetPlayGamesUser(null);
        iniciar();
        Engine.StepSeconds(0.5f);
        // A null user fails sign-in, and the saved UserID stays "gbob".
        Assert.Equal("gbob", PlayerPrefs.GetString("UserID"));
    }
}
