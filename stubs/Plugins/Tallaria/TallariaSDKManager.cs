// Stand-in for the publisher's SDK component (Tallaria), on the prefab that Intro.cs instantiates:
// the ad and analytics ids the game reads, and the loading-screen banner. No ad is fetched: the
// banner is a state, and showing or closing it writes a line on standard error.
using System;
using UnityEngine;

public class TallariaSDKManager : MonoBehaviour
{
    public string AdMobPublisherId = string.Empty;
    public bool AdMobIsTesting;
    public string AdMobInterstitialUnitId = string.Empty;
    public string ChartBoostAppID = string.Empty;
    public string ChartBoostAppSignature = string.Empty;
    public string ChartBoostInterstitielLocation = string.Empty;
    public string FlurryApiKey = string.Empty;
    public string FacebookLink = string.Empty;

    private bool _bannerShown;

    /// <summary>Shows the banner while a scene loads.</summary>
    public void DisplayAds()
    {
        if (!_bannerShown)
        {
            _bannerShown = true;
            Console.Error.WriteLine("TallariaSDKManager: banner shown");
        }
    }

    /// <summary>Closes the banner when it is shown.</summary>
    public void CloseAds()
    {
        if (_bannerShown)
        {
            _bannerShown = false;
            Console.Error.WriteLine("TallariaSDKManager: banner closed");
        }
    }
}
