/*
 * Ad plug-in stand-ins (AdMob interstitials, IAS banners): no ads are served here. An interstitial
 * is ready once loaded and showing one prints a line; a banner reset prints a line.
 */
using System;

public class AdMob_Manager
{
    public static readonly AdMob_Manager Instance = new AdMob_Manager();

    public bool IntIsReady;

    public void LoadInterstitial(bool isBackup, bool forceLoad)
    {
        IntIsReady = true;
    }

    public void ShowInterstitial(bool isBackup)
    {
        Console.WriteLine("Ad: interstitial shown");
        IntIsReady = false;
    }
}

public class IAS_Manager
{
    public static readonly IAS_Manager Instance = new IAS_Manager();

    /// <summary>The stand-in's banners are always ready.</summary>
    public bool Main_IASReady = true;

    public void ResetMainBanners(int index)
    {
        Console.WriteLine("Ad: main banners reset");
    }

    public void ResetBackscreenBanners()
    {
        Console.WriteLine("Ad: back-screen banners reset");
    }
}
