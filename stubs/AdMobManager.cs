// Stand-in for the ad service: it shows no ads, it only prints whether the banner is shown.
using UnityEngine;

public class AdMobManager
{
    public static readonly AdMobManager Instance = new AdMobManager();

    public bool BannerShown { get; private set; }

    public void ShowBanner()
    {
        BannerShown = true;
        Host.Device("banner shown");
    }

    public void HideBanner()
    {
        BannerShown = false;
        Host.Device("banner hidden");
    }
}
