// Stand-in for Google Play Games (a sign-in and leaderboard service) and Unity's Social API. It does the
// work in memory: sign-in succeeds for the user name the host sets (Engine.SetPlayGamesUser) and fails
// when none is set; as in the service, a player's id is not the name ("g" and the name here); each user's
// best score per leaderboard is kept; LoadScores ranks them. As the real service, every answer comes on a
// later frame (Engine.Responder), in the order asked.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform _activa;
        public static ISocialPlatform Active
        {
            // With nothing set, this stub answers with Google Play Games, while Unity uses its own
            // platform default until PlayGamesPlatform.Activate is called.
            get { return _activa ?? GooglePlayGames.PlayGamesPlatform.Instance; }
            set { _activa = value; }
        }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
        internal static void Reiniciar() { _activa = null; }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores = 1, PlayerCentered = 2 }
    public enum LeaderboardCollection { Public = 1, Social = 2 }
    public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2, AllTime = 3 }

    public class PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            bool _partidasGuardadas;
            public Builder EnableSavedGames() { _partidasGuardadas = true; return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { EnableSavedGames = _partidasGuardadas }; }
        }
    }

    public class LeaderboardScoreData
    {
        public string Id { get; internal set; }
        public bool Valid { get; internal set; }
        public IScore[] Scores { get; internal set; }
    }
}

namespace GooglePlayGames
{
    class Puntuacion : IScore
    {
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public string userID { get; set; }
        public int rank { get; set; }
    }

    class Usuario : ILocalUser
    {
        public string userName { get; set; }
        public string id { get { return "g" + userName; } }
        public bool authenticated { get; set; }
        public void Authenticate(Action<bool> callback)
        {
            string nombre = PlayGamesPlatform._usuarioDelHost;
            Engine.Responder(() =>
            {
                authenticated = !string.IsNullOrEmpty(nombre);
                if (authenticated)
                {
                    userName = nombre;
                    PlayGamesPlatform.Instance._conocidos[id] = nombre;
                }
                callback(authenticated);
            });
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform _instancia;
        internal static string _usuarioDelHost;
        static PlayGamesPlatform() { Engine.OnReset += () => { _instancia = null; _usuarioDelHost = null; Social.Reiniciar(); }; }

        readonly Usuario _local = new Usuario();
        internal readonly Dictionary<string, string> _conocidos = new Dictionary<string, string>();
        readonly Dictionary<string, Dictionary<string, long>> _tablas = new Dictionary<string, Dictionary<string, long>>();

        /// <summary>
        /// Setting this has no effect in the stub, whereas the plugin's flag turns its debug
        /// logging on.
        /// </summary>
        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance
        {
            get { if (_instancia == null) _instancia = new PlayGamesPlatform(); return _instancia; }
        }
        public PlayGamesClientConfiguration Configuration { get; private set; }

        /// <summary>
        /// The configuration is only stored here, and nothing in sign-in or scoring reads it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.Configuration = configuration; }
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

        public ILocalUser localUser { get { return _local; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Responder(() => Guardar(score, board, callback));
        }

        void Guardar(long score, string board, Action<bool> callback)
        {
            if (!_local.authenticated) { callback(false); return; }
            Dictionary<string, long> tabla;
            if (!_tablas.TryGetValue(board, out tabla)) _tablas[board] = tabla = new Dictionary<string, long>();
            long mejor;
            if (!tabla.TryGetValue(_local.id, out mejor) || score > mejor) tabla[_local.id] = score;
            callback(true);
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            Engine.Responder(() => callback(userIDs.Where(_conocidos.ContainsKey).Select(u => (IUserProfile)new Usuario { userName = _conocidos[u] }).ToArray()));
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            // The time span is dropped here, so each user keeps one best score for every span.
            // Google Play Games keeps separate daily, weekly and all-time results.
            Engine.Responder(() => callback(Clasificar(leaderboardId, start, rowCount, collection)));
        }

        LeaderboardScoreData Clasificar(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection)
        {
            LeaderboardScoreData datos = new LeaderboardScoreData { Id = leaderboardId, Valid = _local.authenticated, Scores = new IScore[0] };
            Dictionary<string, long> tabla;
            if (datos.Valid && _tablas.TryGetValue(leaderboardId, out tabla))
            {
                List<Puntuacion> ranking = tabla.OrderByDescending(p => p.Value)
                    .Select((p, i) => new Puntuacion { leaderboardID = leaderboardId, userID = p.Key, value = p.Value, rank = i + 1 }).ToList();
                if (collection == LeaderboardCollection.Social) ranking = ranking.Where(p => p.userID == _local.id).ToList();
                int desde = 0;
                if (start == LeaderboardStart.PlayerCentered)
                {
                    int propio = ranking.FindIndex(p => p.userID == _local.id);
                    desde = Math.Max(0, Math.Min(propio - rowCount / 2, ranking.Count - rowCount));
                }
                datos.Scores = ranking.Skip(desde).Take(rowCount).ToArray();
            }
            return datos;
        }
    }
}
