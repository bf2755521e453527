// Stand-in for the AdColony ad SDK: a configured zone always has a rewarded video, which is
// watched to the end and rewarded with 1.
using System;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool ad_was_shown);
    public delegate void V4VCResultDelegate(bool success, string name, int amount);

    public static VideoFinishedDelegate OnVideoFinished;
    public static V4VCResultDelegate OnV4VCResult;
    private static string[] zones = new string[0];

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones = zoneIds;
        Console.WriteLine("AdColony: configured " + appId + " with " + zoneIds.Length + " zone(s)");
    }

    public static bool IsV4VCAvailable(string zoneId) => Array.IndexOf(zones, zoneId) >= 0;

    public static bool ShowV4VC(bool popup, string zoneId)
    {
        if (!IsV4VCAvailable(zoneId))
            return false;
        Console.WriteLine("AdColony: rewarded video of " + zoneId + " watched");
        OnVideoFinished?.Invoke(true);
        OnV4VCResult?.Invoke(true, zoneId, 1);
        return true;
    }
}
