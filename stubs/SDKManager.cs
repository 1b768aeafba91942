// Stand-in for the publisher's ad SDK (not to be had here): it prints each request and does
// nothing else. No ad is shown and nothing is granted by it.
using System;

public enum ShowAdType { Reward, VideoAD, ChaPing }

public class SDKManager
{
    static SDKManager instance;
    public static SDKManager Instance => instance ?? (instance = new SDKManager());

    public void ShowAd(ShowAdType type, int id, string where)
    {
        Console.WriteLine($"ad: ShowAd {type} {id} {where}");
    }

    public void RepeatShowBan(float delay, int times, string where)
    {
        Console.WriteLine($"ad: RepeatShowBan {delay} {times} {where}");
    }
}
