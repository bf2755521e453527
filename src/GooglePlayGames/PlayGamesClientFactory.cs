/*
 * Picks the Play Games client for the current run. Inside the Unity editor,
 * GetPlatformPlayGamesClient returns a DummyClient. Otherwise it returns a NativeClient built from
 * the given configuration and a new AndroidClient. PluginVersion holds the plugin's version
 * strings, its numeric version and its Play Services requirements as constants.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native;
using GooglePlayGames.Android;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    /// <exclude />
    public class PluginVersion
    {
        public const string VersionKeyCPP = "00911";
        public const string VersionKeyU5 = "00915";
        public const string VersionKey27Patch = "00927a";
        public const string VersionKeyJarResolver = "00928";
        public const string VersionKeyNativeCRM = "00930";
        public const string VersionKeyJNIStats = "00934";
        public const string VersionKeyJarResolverDLL = "00935";
        public const int VersionInt = 2358;
        public const string VersionString = "0.9.36";
        public const string VersionKey = "00936";
        // The minimum version of Google Play Services that we require.
        public const int MinGmsCoreVersionCode = 8487000;
        public const string PlayServicesVersionConstraint = "9+";
    }

    /// <summary>
    /// Each call builds a new client, and nothing is cached here.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient(PlayGamesClientConfiguration config)
        {
            if (UnityEngine.Application.isEditor)
            {
                // running under editor
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            } else {
                // running on Android device
                Logger.d("Creating Android IPlayGamesClient Client");
                // Any run outside the editor takes this branch.
                return new NativeClient(config, new AndroidClient());
            }
        }
    }
}
