// Stand-in for the Heyzap ads SDK (HeyzapAds, HZInterstitialAd, HZIncentivizedAd, HZBannerAd): a plain
// replacement with no ad network behind it. fetch makes an ad ready at once ("available"); show of a
// ready ad sends "show", for a rewarded video then "incentivized_result_complete", then "hide", and
// the ad needs a new fetch. Show with none ready sends "failed". start forgets which ads were ready,
// as an app that starts has none yet.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;
    public static void start(string publisherId, int options)
    {
        HZInterstitialAd.ads.forget();
        HZIncentivizedAd.ads.forget();
        Debug.Log("[ads] started");
    }
}

/// <summary>One kind of ad: which tags are ready, and its listener.</summary>
class HZAdUnit
{
    readonly string kind;
    readonly bool rewarded;
    readonly HashSet<string> ready = new HashSet<string>();
    public Action<string, string> listener;
    public HZAdUnit(string kind, bool rewarded) { this.kind = kind; this.rewarded = rewarded; }

    void Send(string state, string tag) => listener?.Invoke(state, tag);
    public bool isAvailable(string tag) => ready.Contains(tag);
    public void forget() => ready.Clear();
    public void fetch(string tag)
    {
        Debug.Log("[ads] " + kind + " fetched");
        ready.Add(tag);
        Send("available", tag);
    }
    public void show(string tag)
    {
        if (!ready.Remove(tag)) { Send("failed", tag); return; }
        Send("show", tag);
        Debug.Log("[ads] " + kind + " shown, time scale " + Time.timeScale);
        if (rewarded) Send("incentivized_result_complete", tag);
        Send("hide", tag);
    }
}

public static class HZInterstitialAd
{
    public delegate void AdDisplayListener(string adState, string adTag);
    internal static readonly HZAdUnit ads = new HZAdUnit("interstitial", false);
    public static void setDisplayListener(AdDisplayListener listener) => ads.listener = (s, t) => listener(s, t);
    public static bool isAvailable(string tag = "default") => ads.isAvailable(tag);
    public static void fetch(string tag = "default") => ads.fetch(tag);
    public static void show(string tag = "default") => ads.show(tag);
}

public static class HZIncentivizedAd
{
    public delegate void AdDisplayListener(string adState, string adTag);
    internal static readonly HZAdUnit ads = new HZAdUnit("rewarded video", true);
    public static void setDisplayListener(AdDisplayListener listener) => ads.listener = (s, t) => listener(s, t);
    public static bool isAvailable(string tag = "default") => ads.isAvailable(tag);
    public static void fetch(string tag = "default") => ads.fetch(tag);
    public static void show(string tag = "default") => ads.show(tag);
}

public static class HZBannerAd
{
    public delegate void AdDisplayListener(string adState, string adTag);
    public static void setDisplayListener(AdDisplayListener listener) { }
}
