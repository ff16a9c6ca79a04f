/*
 * Fills six on-screen lists from Google Play Games leaderboards. ActualizarLeaderboards issues six
 * LoadScores queries: top, friends and player-centered, for both a distance board and a total
 * distance board. Each answer reaches its own callback, which checks Valid and passes the data to
 * RellenarLeaderboards. That method resolves user names through Social.LoadUsers and appends one
 * row per score to the matching LeaderboardEntryListGO. Answers arrive asynchronously, so the
 * lists can fill in any order.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ManagerLeaderBoard : MonoBehaviour {

    /// <summary>
    /// These three lists take the per-run distance board; the three after them take the total
    /// distance board.
    /// </summary>
    public LeaderboardEntryListGO _lbTopDistance;
    public LeaderboardEntryListGO _lbFriendDistance;
    public LeaderboardEntryListGO _lbUserDistance;
    public LeaderboardEntryListGO _lbTopTotalDistance;
    public LeaderboardEntryListGO _lbFriendTotalDistance;
    public LeaderboardEntryListGO _lbUserTotalDistance;
    public TextMesh _debugText;

    // Identificadores de Google Play de los leaderboards
    public int _cantidadDeEntradas = 7;
    public string Mision1DistanceId = "YOUR_MISSION1_DISTANCE_LEADERBOARD_ID";

    // Use this for initialization
    void Start () {
        // Only mission 1 has queries, so any other number ends the coroutine at once.
        StartCoroutine(ActualizarLeaderboards(1));
	}
	
    /// <summary>
    /// Destroys the rows of all six lists, so a later load refills them from empty.
    /// </summary>
    public void BorrarLeaderboards()
    {
        _lbTopDistance.DeleteAll();
        _lbFriendDistance.DeleteAll();
        _lbUserDistance.DeleteAll();
        _lbTopTotalDistance.DeleteAll();
        _lbFriendTotalDistance.DeleteAll();
        _lbUserTotalDistance.DeleteAll();
    }
    /// <summary>
    /// This is a coroutine and needs StartCoroutine. Each query asks for _cantidadDeEntradas
    /// entries (7 by default) over all time.
    /// </summary>
    public IEnumerator ActualizarLeaderboards(int misionNumber)
    {
        // The two top-score queries go out first. The friend and player-centered queries go out
        // after the wait below.
        if(misionNumber == 1)
        {
            // Cargar el Top Distance
            PlayGamesPlatform.Instance.LoadScores(
               "YOUR_DISTANCE_LEADERBOARD_ID",
               LeaderboardStart.TopScores,
               _cantidadDeEntradas,
               LeaderboardCollection.Public,
               LeaderboardTimeSpan.AllTime,
               (data) =>
               {
                   CallbackTopDistance(data);
               });

            // Cargar el Top Total Distance
            PlayGamesPlatform.Instance.LoadScores(
               "YOUR_TOTAL_DISTANCE_LEADERBOARD_ID",
               LeaderboardStart.TopScores,
               _cantidadDeEntradas,
               LeaderboardCollection.Public,
               LeaderboardTimeSpan.AllTime,
               (data) =>
               {
                   CallbackTopTotalDistance(data);
               });

            // Holds back the remaining four requests for one second of scaled game time.
            yield return new WaitForSeconds(1);

            // Cargar el Friend Distance
            PlayGamesPlatform.Instance.LoadScores(
               "YOUR_DISTANCE_LEADERBOARD_ID",
               LeaderboardStart.TopScores,
               _cantidadDeEntradas,
               LeaderboardCollection.Social,
               LeaderboardTimeSpan.AllTime,
               (data) =>
               {
                   CallbackFriendDistance(data);
               });

            // Cargar el user distance
            PlayGamesPlatform.Instance.LoadScores(
               "YOUR_DISTANCE_LEADERBOARD_ID",
               LeaderboardStart.PlayerCentered,
               _cantidadDeEntradas,
               LeaderboardCollection.Public,
               LeaderboardTimeSpan.AllTime,
               (data) =>
               {
                   // PlayerCentered returns a window of entries around the signed-in player rather
                   // than the top of the board.
                   CallbackActiveUserDistance(data);
               });

            // Cargar el Friend Total Distance
            PlayGamesPlatform.Instance.LoadScores(
               "YOUR_TOTAL_DISTANCE_LEADERBOARD_ID",
               LeaderboardStart.TopScores,
               _cantidadDeEntradas,
               LeaderboardCollection.Social,
               LeaderboardTimeSpan.AllTime,
               (data) =>
               {
                   CallbackFriendTotalDistance(data);
               });

            // Cargar el user Total Distance
            PlayGamesPlatform.Instance.LoadScores(
               "YOUR_TOTAL_DISTANCE_LEADERBOARD_ID",
               LeaderboardStart.PlayerCentered,
               _cantidadDeEntradas,
               LeaderboardCollection.Public,
               LeaderboardTimeSpan.AllTime,
               (data) =>
               {
                   CallbackActiveUserTotalDistance(data);
               });
        }
    }

    #region CALLBACKS

    /// <summary>
    /// All six callbacks follow this pattern: a valid answer fills its list, and an invalid one is
    /// logged as an error and leaves the list unchanged.
    /// </summary>
    private void CallbackTopDistance(LeaderboardScoreData data)
    {
        // Comprobar si se ha cargado correctamente el leaderboard
        if (data.Valid)
        { 
            RellenarLeaderboards(data, _lbTopDistance);
        }
        else
        {
            Debug.LogError("Error leaderboard top distance");
        }
    }
    private void CallbackFriendDistance(LeaderboardScoreData data)
    {
        // Comprobar si se ha cargado correctamente el leaderboard
        if (data.Valid)
        {
            RellenarLeaderboards(data, _lbFriendDistance);
        }
        else
        {
            Debug.LogError("Error leaderboard friend distance");
        }
    }
    private void CallbackActiveUserDistance(LeaderboardScoreData data)
    {
        // Comprobar si se ha cargado correctamente el leaderboard
        if (data.Valid)
        {
            // Obtener info de usuario de Google Play Games
            RellenarLeaderboards(data, _lbUserDistance);
        }
        else
        {
            Debug.LogError("Error leaderboard user distance");
        }
    }

    private void CallbackTopTotalDistance(LeaderboardScoreData data)
    {
        // Comprobar si se ha cargado correctamente el leaderboard
        if (data.Valid)
        {
            RellenarLeaderboards(data, _lbTopTotalDistance);
        }
        else
        {
            Debug.LogError("Error leaderboard top total distance");
        }
    }
    private void CallbackFriendTotalDistance(LeaderboardScoreData data)
    {
        // Comprobar si se ha cargado correctamente el leaderboard
        if (data.Valid)
        {
            RellenarLeaderboards(data, _lbFriendTotalDistance);
        }
        else
        {
            Debug.LogError("Error leaderboard friend total distance");
        }
    }
    private void CallbackActiveUserTotalDistance(LeaderboardScoreData data)
    {
        // Comprobar si se ha cargado correctamente el leaderboard
        if (data.Valid)
        {
            // Obtener info de usuario de Google Play Games
            RellenarLeaderboards(data, _lbUserTotalDistance);
        }
        else
        {
            Debug.LogError("Error leaderboard user total distance");
        }
    }

    /// <summary>
    /// Works in two asynchronous stages. It first gathers the user id of every score, then requests
    /// their profiles, and only inside that second callback adds the rows. Until both answers have
    /// arrived, the list stays as it was.
    /// </summary>
    private void RellenarLeaderboards(LeaderboardScoreData entries, LeaderboardEntryListGO leaderboardEntryListGO)
    {
        List<string> ids = new List<string>();
        foreach (IScore score in entries.Scores)
        {
            ids.Add(score.userID);
        }

        // The lambda captures both the score data and the target list, and walks the scores again
        // once the profiles are in.
        Social.LoadUsers(ids.ToArray(), (Users) => {
            // Mostrar las entradas
            foreach (IScore score in entries.Scores)
            {
                // A score whose user is missing from the returned profiles is shown with an empty
                // name.
                string userName = FindUser(Users, score.userID);
                // The user id is passed so the list can tell which row belongs to the stored local
                // user.
                leaderboardEntryListGO.AgregarEntry(score.rank, userName, score.value, score.userID);
            }
        });
    }

    /// <summary>
    /// Linear search that returns the name of the first profile whose id matches. It returns an
    /// empty string when the array is empty or nothing matches.
    /// </summary>
    private string FindUser(IUserProfile[] users, string userId)
    {
        string str = string.Empty;
        foreach (IUserProfile user in users)
        {
            if (user.id == userId)
            {
                str = user.userName;
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Shows the message on the optional debug TextMesh, and does nothing if none is assigned.
    /// </summary>
    private void ImprimeDebug(string debugMessage)
    {
        if (_debugText != null)
        {
            _debugText.text = debugMessage;
        }
    }

    #endregion

}
