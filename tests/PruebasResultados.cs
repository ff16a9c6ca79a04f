/*
 * Tests the results screen of the "Muerte" scene over four games played in a row against one
 * persistent Muerte singleton. Pantalla builds the screen with every field wired and is registered
 * as the scene's builder, so each LoadSceneNow in Partida gives a fresh EscenaMuerte in _escena.
 * Mostrado reads which message text is active. Coin totals and the distance record carry over
 * between games, so the four blocks of the test must run in this order.
 */
using UnityEngine;
using Xunit;

public class PruebasResultados : PruebaMotor
{
    EscenaMuerte _escena;
    RellenaInfoPlayer _info;

    static TextMesh Texto(string nombre)
    {
        return Crear<TextMesh>(nombre);
    }

    static AudioSource Audio(string nombre)
    {
        AudioSource audio = Crear<AudioSource>(nombre);
        // Each clip is one second long: 44100 mono samples at 44100 Hz.
        audio.clip = AudioClip.Create(nombre, 44100, 1, 44100, false);
        return audio;
    }

    // La pantalla de resultados de la escena "Muerte"
    internal static EscenaMuerte Pantalla()
    {
        ManagerReferencias referencias = Crear<ManagerReferencias>("ManagerReferencias");
        EscenaMuerte e = Crear<EscenaMuerte>("EscenaMuerte");
        e._textoCantidadMonedad = Texto("Monedas");
        e._textoCantidadEnemigos = Texto("Enemigos");
        e._textoDistanciaRecord = Texto("Record");
        e._textoDistancia = Texto("Distancia");
        e._renderer = Crear<MeshRenderer>("Pantalla");
        e._iconRenderer = Crear<MeshRenderer>("Icono");
        // The icon starts hidden, as TapToPlay does below, so the asserts can see the screen turn
        // them on.
        e._iconRenderer.gameObject.SetActive(false);
        // Each texture gets its own name, so a failed texture assert shows which one was bound.
        e._finPartidaTexture = new Texture2D(1, 1) { name = "FinPartida" };
        e._newRecordTexture = new Texture2D(1, 1) { name = "NewRecord" };
        e._systemFailureTexture = new Texture2D(1, 1) { name = "SystemFailure" };
        e._newRecordIconTexture = new Texture2D(1, 1) { name = "NewRecordIcon" };
        e._newRankTexture = new Texture2D(1, 1) { name = "NewRank" };
        e._bestRankTexture = new Texture2D(1, 1) { name = "BestRank" };
        e._shieldMejoraTexture = new Texture2D(1, 1) { name = "Shield" };
        e._energyMejoraTexture = new Texture2D(1, 1) { name = "Energy" };
        e._weaponMejoraTexture = new Texture2D(1, 1) { name = "Weapon" };
        e._textoNewRecord = Texto("NewRecord");
        e._textoSystemFailure = Texto("SystemFailure");
        e._textoNewRank = Texto("NewRank");
        e._textoBestRank = Texto("BestRank");
        e._textoShieldMejora = Texto("ShieldMejora");
        e._textoEnergyMejora = Texto("EnergyMejora");
        e._textoWeaponMejora = Texto("WeaponMejora");
        e._rank = Texto("Rank");
        e._rank.gameObject.AddComponent<Escalador>();
        e._maskara = Crear<Animator>("Mascara");
        e._audioFailure = Audio("Failure");
        e._audioFin = Audio("Fin");
        e._audioRecord = Audio("Record");
        e._audioRank = Audio("Rank");
        e._audioBestRank = Audio("BestRank");
        e._tapToPlay = new GameObject("TapToPlay");
        e._tapToPlay.SetActive(false);
        referencias._escenaMuerte = e;
        return e;
    }

    void EscenaMuerte()
    {
        _escena = Pantalla();
        _info = Crear<RellenaInfoPlayer>("InfoPlayer");
        _info._totalCoins = Texto("TotalCoins");
        _info._totalDistance = Texto("TotalDistance");
        _info._recordDistance = Texto("RecordDistance");
    }

    /// <summary>
    /// Checks the texts in a fixed priority, upgrades first and system failure last, so when
    /// several are active the first in this order wins; returns "" when none is active.
    /// </summary>
    internal static string Mostrado(EscenaMuerte e)
    {
        if (e._textoShieldMejora.gameObject.activeSelf) return "shield";
        if (e._textoEnergyMejora.gameObject.activeSelf) return "energy";
        if (e._textoWeaponMejora.gameObject.activeSelf) return "weapon";
        if (e._textoBestRank.gameObject.activeSelf) return "best rank";
        if (e._textoNewRank.gameObject.activeSelf) return "new rank";
        if (e._textoNewRecord.gameObject.activeSelf) return "new record";
        if (e._textoSystemFailure.gameObject.activeSelf) return "system failure";
        return "";
    }

    void Partida(int monedas, float distancia, params bool[] mejoras)
    {
        // Four destroyed enemies show as "4" on the screen in every game.
        Muerte.instance._enemigosDestruidos = 4;
        Muerte.instance.ActualizarRecord(monedas, distancia, 1);
        Muerte.instance._mejorasConseguidas = mejoras;
        Engine.LoadSceneNow("Muerte");
        // Two frames let the loaded scene build and its components run before the asserts.
        Engine.Step(2);
    }

    [Fact]
    public void PantallaDeResultados()
    {
        Engine.Build(() =>
        {
            GameObject singleton = new GameObject("SingletonEntreEscenas");
            singleton.AddComponent<SingletonEntreEscenas>();
            singleton.AddComponent<Muerte>();
        });
        Engine.Step();
        Engine.RegisterScene("Muerte", EscenaMuerte);
        // The saved record of 500 is above the first game's 200.7, so that game shows no new
        // record.
        PlayerPrefs.SetFloat("Mision1Distance", 500);

        // Sin mejoras ni record: fallo del sistema, luego "tap to play"
        Partida(3, 200.7f, false, false, false);
        Assert.Equal("3", _escena._textoCantidadMonedad.text);
        Assert.Equal("4", _escena._textoCantidadEnemigos.text);
        // 200.7 shows as "200 m", so the distance is cut, not rounded.
        Assert.Equal("200 m", _escena._textoDistancia.text);
        Assert.Equal("500 m", _escena._textoDistanciaRecord.text);
        Assert.Equal("3", _info._totalCoins.text);
        Assert.Equal("200", _info._totalDistance.text);
        Assert.Equal("500", _info._recordDistance.text);
        Engine.StepSeconds(0.6f);
        Assert.Equal("system failure", Mostrado(_escena));
        Assert.Equal(_escena._systemFailureTexture, _escena._renderer.material.GetTexture("_MainTex"));
        Assert.False(_escena._tapToPlay.activeSelf);
        Engine.StepSeconds(1);
        Assert.True(_escena._tapToPlay.activeSelf);

        // Mejoras conseguidas, una tras otra, y despues el record
        Partida(2, 800, true, false, true);
        Assert.Equal("800 m", _escena._textoDistanciaRecord.text);
        // The flags are shield, energy and weapon in that order, so shield and then weapon are
        // expected about 2.5 s apart with energy skipped, followed by the new record because 800
        // beats 500.
        Engine.StepSeconds(2.7f);
        Assert.Equal("shield", Mostrado(_escena));
        Assert.Equal(_escena._shieldMejoraTexture, _escena._iconRenderer.material.GetTexture("_MainTex"));
        Engine.StepSeconds(2.5f);
        Assert.Equal("weapon", Mostrado(_escena));
        Engine.StepSeconds(2.5f);
        Assert.Equal("new record", Mostrado(_escena));
        Engine.StepSeconds(1.1f);
        Assert.True(_escena._tapToPlay.activeSelf);

        // Record sin mejoras; un rank mejor de la leaderboard se muestra cuando el record ya se vio
        PlayerPrefs.SetInt("Mision1DistanceRank", 5);
        Partida(1, 900, false, false, false);
        Assert.Equal("5", _escena._rank.text);
        // Rank 5 is the saved rank; 7 is worse and is expected to be ignored, while 2 replaces it
        // and is shown only after the new record message.
        _escena.ActualizaRanking(7);
        _escena.ActualizaRanking(2);
        Engine.StepSeconds(2.1f);
        Assert.Equal("new record", Mostrado(_escena));
        Engine.StepSeconds(2.5f);
        Assert.Equal("new rank", Mostrado(_escena));
        Assert.Equal("2", _escena._rank.text);
        Engine.StepSeconds(0.5f);
        // The Escalador on the rank text is expected to have scaled it past 1.4 half a second
        // after the new rank appears.
        Assert.True(_escena._rank.transform.localScale.x > 1.4f);

        Partida(1, 950, false, false, false);
        // Rank 1 is expected to bring the best rank message instead of new rank.
        _escena.ActualizaRanking(1);
        Engine.StepSeconds(5);
        Assert.Equal("best rank", Mostrado(_escena));
        Assert.Equal("1", _escena._rank.text);
        // Total coins add up over the four games: 3 + 2 + 1 + 1 = 7.
        Assert.Equal("7", _info._totalCoins.text);
    }
}
