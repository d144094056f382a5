// Stand-in for the ASE plugin (ASE_Tools, ASE_AdMob, ASE_ChartBoost, ASE_Flurry): the native ads
// (AdMob and Chartboost interstitials, Chartboost "more apps") and analytics (Flurry) of the phone
// build. No ad network or analytics service is called: the SDKs keep their ids and which ads are
// loaded, and what would appear on the phone or be sent is written as a line on standard error.
using System;
using System.Collections.Generic;

public static class ASE_Tools
{
    /// <summary>The plugin is usable, so the game's ad and analytics code runs as on a phone.</summary>
    public static readonly bool Available = true;
}

public static class ASE_AdMob
{
    private static string _publisherId;
    private static bool _isTesting;
    private static string _interstitialUnitId;

    public static void Init(string publisherId, bool isTesting)
    {
        _publisherId = publisherId;
        _isTesting = isTesting;
    }

    /// <summary>Loads an interstitial of that unit once Init has run: it is then ready.</summary>
    public static void RequestInterstitalAd(string interstitialUnitId)
    {
        if (_publisherId != null)
        {
            _interstitialUnitId = interstitialUnitId;
        }
    }

    public static bool IsInterstitialAdReady()
    {
        return _interstitialUnitId != null;
    }

    /// <summary>Shows the loaded interstitial, which is used up; nothing when none is ready.</summary>
    public static void ShowInterstitialAd()
    {
        if (_interstitialUnitId != null)
        {
            Console.Error.WriteLine("ASE_AdMob: interstitial shown (publisher " + _publisherId + ", unit " + _interstitialUnitId + (_isTesting ? ", test ad)" : ")"));
            _interstitialUnitId = null;
        }
    }
}

public static class ASE_ChartBoost
{
    private static string _appId;
    private static readonly HashSet<string> _cachedInterstitials = new HashSet<string>();
    private static bool _moreAppsCached;

    public static void Init(string appId, string appSignature)
    {
        _appId = appId;
    }

    /// <summary>Loads an interstitial for that location once Init has run.</summary>
    public static void CacheInterstitial(string location)
    {
        if (_appId != null)
        {
            _cachedInterstitials.Add(location);
        }
    }

    /// <summary>Shows the interstitial loaded for that location (Chartboost loads the next one itself, so it stays ready); nothing when none was loaded.</summary>
    public static void ShowInterstitial(string location)
    {
        if (_cachedInterstitials.Contains(location))
        {
            Console.Error.WriteLine("ASE_ChartBoost: interstitial shown (app " + _appId + ", location " + location + ")");
        }
    }

    /// <summary>Loads the "more apps" page once Init has run.</summary>
    public static void CacheMoreApps()
    {
        if (_appId != null)
        {
            _moreAppsCached = true;
        }
    }

    /// <summary>Shows the "more apps" page when it was loaded; nothing otherwise.</summary>
    public static void ShowMoreApps()
    {
        if (_moreAppsCached)
        {
            Console.Error.WriteLine("ASE_ChartBoost: more apps shown (app " + _appId + ")");
        }
    }
}

public static class ASE_Flurry
{
    private static string _apiKey;

    /// <summary>Starts the analytics session with that key.</summary>
    public static void Init(string apiKey)
    {
        _apiKey = apiKey;
    }

    /// <summary>Writes the event; the game may log before Init, as Flurry allows.</summary>
    public static void LogEvent(string eventName)
    {
        Console.Error.WriteLine("ASE_Flurry: event \"" + eventName + "\"" + (_apiKey != null ? " (key " + _apiKey + ")" : " (no session)"));
    }

    /// <summary>Ends the analytics session.</summary>
    public static void Stop()
    {
        _apiKey = null;
    }
}
