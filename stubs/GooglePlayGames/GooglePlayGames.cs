// Stand-in for the rest of the Play Games plug-in that src/GooglePlayGames uses. PlayGamesPlatform
// takes its client from src's PlayGamesClientFactory; DummyClient, its pick on the player, signs
// the local player in, keeps the best score reported to each leaderboard and prints the board.
// NativeClient and AndroidClient are the device path (types only), as are the other types here.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        bool IsAuthenticated();
        void SubmitScore(string leaderboardId, long score, Action<bool> callback);
        void ShowLeaderboardUI(string leaderboardId);
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private static PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();
        private readonly IPlayGamesClient client;
        private readonly LocalUser user;

        private PlayGamesPlatform(IPlayGamesClient client)
        {
            this.client = client;
            user = new LocalUser(client);
        }

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient(configuration));

        /// <summary>Takes effect only before the instance is made.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            if (instance == null)
                configuration = config;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => user;

        public void ReportScore(long score, string board, Action<bool> callback) => client.SubmitScore(board, score, callback);

        public void ShowLeaderboardUI(string leaderboardId) => client.ShowLeaderboardUI(leaderboardId);

        private class LocalUser : ILocalUser
        {
            private readonly IPlayGamesClient client;
            public LocalUser(IPlayGamesClient client) { this.client = client; }
            public bool authenticated => client.IsAuthenticated();
            public void Authenticate(Action<bool> callback) => client.Authenticate(callback);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { Success = 0, InternalError = 8 }

    public enum ResponseStatus { Success = 1, InternalError = -2 }

    public class PlayerStats { }

    public class DummyClient : IPlayGamesClient
    {
        private readonly Dictionary<string, long> best = new Dictionary<string, long>();
        private bool signedIn;

        /// <summary>
        /// Signs in at once and reports success. The plug-in's DummyClient, used off the device,
        /// reports failure instead.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Console.WriteLine("Play Games: the local player is signed in");
            callback?.Invoke(true);
        }

        public bool IsAuthenticated() => signedIn;

        public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
        {
            if (!signedIn)
            {
                callback?.Invoke(false);
                return;
            }
            // Keeps the higher score for each board, so 40 then 30 leaves 40. The plug-in's
            // DummyClient keeps no scores and reports false.
            if (!best.TryGetValue(leaderboardId, out long old) || score > old)
                best[leaderboardId] = score;
            Console.WriteLine("Play Games: score " + score + " reported to " + leaderboardId);
            callback?.Invoke(true);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("Play Games: leaderboard " + leaderboardId);
            if (best.TryGetValue(leaderboardId, out long score))
                Console.WriteLine("  1. local player  " + score);
        }
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.Native
{
    /// <summary>The device's client: only what the factory's line needs to compile.</summary>
    internal class NativeClient : IPlayGamesClient
    {
        /// <summary>
        /// Ignores its arguments, and every method below throws. The real NativeClient drives Play
        /// Games services on the device.
        /// </summary>
        public NativeClient(PlayGamesClientConfiguration configuration, IClientImpl clientImpl) { }
        public void Authenticate(Action<bool> callback) => throw new NotSupportedException("device only");
        public bool IsAuthenticated() => throw new NotSupportedException("device only");
        public void SubmitScore(string leaderboardId, long score, Action<bool> callback) => throw new NotSupportedException("device only");
        public void ShowLeaderboardUI(string leaderboardId) => throw new NotSupportedException("device only");
    }
}

namespace GooglePlayGames.Android
{
    /// <summary>The Android hooks: only what the factory's line needs to compile.</summary>
    internal class AndroidClient : IClientImpl
    {
        public Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration() => throw new NotSupportedException("device only");
        public TokenClient CreateTokenClient(string playerId, bool reset) => throw new NotSupportedException("device only");
        public void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback) => throw new NotSupportedException("device only");
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        public static void d(string msg) => UnityEngine.Debug.Log(msg);
    }
}
