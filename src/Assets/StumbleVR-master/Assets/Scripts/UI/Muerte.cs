/*
 * Records a finished run. ActualizarRecord adds the run's coins and distance to lifetime totals in
 * PlayerPrefs, keeps per-mission bests and saves through GameData. For mission 1 it also reports
 * distance, total distance and total coins to Google Play. After the distance report succeeds,
 * WriteEntryCallback fetches the player's rank, and GetRank stores it and shows it on the death
 * screen. Because instance is set in Start, it is null before Start runs.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Muerte : MonoBehaviour {

    public static Muerte instance;
    /// <summary>
    /// These 88 defaults are replaced by the run's figures in ActualizarRecord.
    /// </summary>
    public int _cantidadMonedas = 88;
    public int _enemigosDestruidos = 88;
    public float _distanciaRecorrida = 88.0f;
    private int _monedasTotales;
    public int _misionNumber;
    public int _misionesLenght = 1;
    public bool[] _mejorasConseguidas;

    // Use this for initialization
    void Start () {
        instance = this;
    }

    /// <summary>
    /// Reads the lifetime coin count from "totalEnergizers", using 0 when the key is missing. It
    /// also caches the count in _monedasTotales, which ActualizarRecord then adds to.
    /// </summary>
    public int GetMonedasTotales()
    {
        if (PlayerPrefs.HasKey("totalEnergizers"))
            _monedasTotales = PlayerPrefs.GetInt("totalEnergizers");
        else _monedasTotales = 0;
        return _monedasTotales;
    }

    public void ActualizarRecord(int cantidadMonedas, float distanciaRecorrida, int misionNumber)
    {
        _misionNumber = misionNumber;
        // This must come before the addition below, which builds on the cached total.
        GetMonedasTotales();

        // Actualizar los datos totales y de la misión actual
        _monedasTotales += cantidadMonedas;
        // Keys are built from the mission number, so mission 1 uses "Mision1TotalDistance". A
        // missing key reads as 0. For example, a stored 120.5 plus a run of 30 gives 150.5.
        float totalDistance = distanciaRecorrida + PlayerPrefs.GetFloat("Mision" + misionNumber + "TotalDistance");
        PlayerPrefs.SetInt("totalEnergizers", _monedasTotales);
        PlayerPrefs.SetFloat("Mision" + misionNumber + "TotalDistance", totalDistance);
        _cantidadMonedas = cantidadMonedas;
        _distanciaRecorrida = distanciaRecorrida;

        // Comprobar si las monedas actuales son superiores a las anteriores
        if (!PlayerPrefs.HasKey("Mision"+misionNumber+"Energizers") || PlayerPrefs.GetInt("Mision" + misionNumber + "Energizers") < cantidadMonedas)
            PlayerPrefs.SetInt("Mision" + misionNumber + "Energizers", cantidadMonedas);

        // Comprobar si la distancia recorrida es superior a la anterior
        if (PlayerPrefs.GetFloat("Mision" + misionNumber + "Distance") < distanciaRecorrida)
            PlayerPrefs.SetFloat("Mision" + misionNumber + "Distance", distanciaRecorrida);

        // GameData is loaded from PlayerPrefs only after the updates above, so the saved game
        // includes this run.
        GameData gameData = new GameData();
        gameData.LoadPlayerPrefs();
        gameData.SaveGame();

        Debug.Log("Datos de guardar");
        Debug.Log("coins " + gameData.coins.ToString() + " totaldistance " + gameData.Mision1TotalDistance.ToString() + 
            " distance " + gameData.Mision1Distance.ToString());

        // Si estas logeado, guardar datos en Google Play y comprobar rankings
        if (misionNumber == 1)
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties going to even: 42.5 becomes
            // 42 and 43.5 becomes 44.
            Social.ReportScore(System.Convert.ToInt32(distanciaRecorrida), "YOUR_DISTANCE_LEADERBOARD_ID", WriteEntryCallback);

            Social.ReportScore(System.Convert.ToInt32(totalDistance), "YOUR_TOTAL_DISTANCE_LEADERBOARD_ID", (bool success) => {
                if (!success)
                {
                    Debug.Log("Error al guardar distancia total---------");
                }
            });

            // This reports the lifetime coin total, not the coins from this run.
            Social.ReportScore(_monedasTotales, "YOUR_COINS_LEADERBOARD_ID", (bool success) => {
                if (!success)
                {
                    Debug.Log("Error al guardar monedas---------");
                }
            });
        }

            
    }

    /// <summary>
    /// Runs after the per-run distance report. On success it requests a single player-centered
    /// entry to learn the player's rank. PlayerPrefs is saved in both cases.
    /// </summary>
    void WriteEntryCallback(bool success)
    {
        if (success)
        {
            PlayGamesPlatform.Instance.LoadScores(
            "YOUR_DISTANCE_LEADERBOARD_ID",
            LeaderboardStart.PlayerCentered,
            1,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
                (data) =>
                {
                    GetRank(data);
                }
            );
        }
        else
        {
            Debug.Log("Error al guardar registro de distancia.");
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// With data present, each returned score (one was requested) writes its rank to
    /// "Mision{n}DistanceRank" and updates the death screen. With null data, rank 0 is stored and
    /// shown. The mission number comes from the last ActualizarRecord call.
    /// </summary>
    private void GetRank(LeaderboardScoreData data)
    {
        if (data != null)
        {
            foreach (IScore score in data.Scores)
            {
                PlayerPrefs.SetInt("Mision" + _misionNumber + "DistanceRank", score.rank);

                ManagerReferencias.instance._escenaMuerte.ActualizaRanking(score.rank);
            }

        }
        else
        {
            Debug.Log("No se ha podido guardar la distancia.");
            PlayerPrefs.SetInt("Mision" + _misionNumber + "DistanceRank", 0);

            ManagerReferencias.instance._escenaMuerte.ActualizaRanking(0);
        }
        PlayerPrefs.Save();
    }

    
}
