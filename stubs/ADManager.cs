// A stand-in for the ad service: it shows no ad, it only says that one would show.
using System;

public class ADManager
{
    public static ADManager Instance = new ADManager();

    public void 显示插页广告()
    {
        Console.WriteLine("ad: an interstitial ad would show");
    }
}
