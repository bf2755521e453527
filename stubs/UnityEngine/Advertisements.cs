// Stand-in for Unity Ads (UnityEngine.Advertisements): supported, ready once initialized, and every
// ad shown is watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Console.WriteLine("Unity Ads: initialized for " + gameId);
        }

        public static bool IsReady(string placementId) => isInitialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads: " + placementId + " shown and watched");
            // This is always Finished, and at once; Unity Ads reports later and can report Skipped
            // or Failed.
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
