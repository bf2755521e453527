// Stand-in for the Vungle ad SDK: once initialized, an ad played is playable and watched to the end.
using System;
using System.Collections.Generic;

public class AdFinishedEventArgs : EventArgs { }

public static class Vungle
{
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<bool> adPlayableEvent;

    static bool initialized;

    public static void init(string androidAppId, string iosAppId, string windowsAppId)
    {
        initialized = true;
        Console.WriteLine("Vungle: initialized for " + androidAppId);
    }

    public static void playAdWithOptions(Dictionary<string, object> options)
    {
        if (!initialized)
        {
            Console.WriteLine("Vungle: not initialized, no ad played");
            return;
        }
        Console.WriteLine("Vungle: ad played");
        adPlayableEvent?.Invoke(true);
        onAdFinishedEvent?.Invoke(new AdFinishedEventArgs());
    }
}
