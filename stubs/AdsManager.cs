// Stand-in for the ad service: it shows no ad and prints one line naming the ad asked for.
using System;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public void ShowLeftSmallBanner() => Console.WriteLine("Ad: left small banner");
    public void ShowInterstitial() => Console.WriteLine("Ad: interstitial");
}
