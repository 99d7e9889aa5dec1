/*
 * Sets up billing, Heyzap ads, Flurry analytics and Play Games sign-in on start, and reacts to ad
 * display events. The interstitial and rewarded listeners pause the game by setting Time.timeScale
 * to 0 while an ad shows, and set it back to 1 when the ad hides. A completed rewarded video
 * fetches the next ad and credits coins through the static Instance, which Awake sets. The static
 * showInterstitial decides whether to show an ad from the skaitliukas counter and the stored ads
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// The listener lambdas are field initializers and cannot use this, so they reach the scene
    /// object through this property, which is null until Awake has run.
    /// </summary>
    public static AdsManager Instance { get; private set; }
    /// <summary>
    /// Start resets this to 0, and showInterstitial reads it; nothing else in this class changes
    /// it.
    /// </summary>
    public static int skaitliukas;
    /// <summary>
    /// Number of coins added for each completed rewarded video.
    /// </summary>
    public static int reward = 5;
    public Animator addcoins;
    public static List<GoogleSkuInfo> skus;
    public coinsUpdate cns;

    HZInterstitialAd.AdDisplayListener interstitialListener = new HZInterstitialAd.AdDisplayListener((string adState, string adTag) => {
        if (adState.Equals("show"))
            Time.timeScale = 0;

        if (adState.Equals("hide"))
            Time.timeScale = 1;

        if (adState.Equals("click")){
        }

        if (adState.Equals("failed")){
        }

        if (adState.Equals("available")){
        }

        if (adState.Equals("fetch_failed")){
        }

        if (adState.Equals("audio_starting")){
        }

        if (adState.Equals("audio_finished")){
        }
    });

    HZIncentivizedAd.AdDisplayListener incentivizedListener = new HZIncentivizedAd.AdDisplayListener((string adState, string adTag) => {
        if (adState.Equals("show"))
            Time.timeScale = 0;
        
        if (adState.Equals("hide")){
            Time.timeScale = 1;
            // Fetches a new rewarded ad only when none is cached, so one is ready for the next
            // request.
            if (!HZIncentivizedAd.isAvailable()){
                HZIncentivizedAd.fetch();
            }
        }
            
        if (adState.Equals("click")){
        }
        
        if (adState.Equals("failed")){
        }
        
        if (adState.Equals("available")){
        }
        
        if (adState.Equals("fetch_failed")){
        }

        if (adState.Equals("incentivized_result_complete")) {
            if (!HZIncentivizedAd.isAvailable()){
                HZIncentivizedAd.fetch();
            }
            // Credits the reward on the scene object.
            Instance.updateCoinsAnimation();
            // The user has watched the entire video and should be given a reward.
        }
        
        if (adState.Equals("incentivized_result_incomplete")) {
            if (!HZIncentivizedAd.isAvailable()){
                HZIncentivizedAd.fetch();
            }
            Time.timeScale = 1;
            // The user did not watch the entire video and should not be given a reward.
        }
    });

    HZBannerAd.AdDisplayListener bannerListener = new HZBannerAd.AdDisplayListener((string adState, string adTag) =>
    {
        if (adState == "loaded")
        {
            print("Banner Do something when the banner ad is loaded");
        }

        if (adState == "error")
        {
            print("Banner Do something when the banner ad fails to load (they can fail when refreshing after successfully loading)");
        }

        if (adState == "click")
        {
            print("Banner Do something when the banner ad is clicked, like pause your game");
        }
    });


    void Awake()
    {
        Application.targetFrameRate = 60;
        Instance = this;
    }

    void Start()
    {
        string k = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        GoogleIAB.init(k);

        HZInterstitialAd.setDisplayListener(interstitialListener);
        HZIncentivizedAd.setDisplayListener(incentivizedListener);
        HZBannerAd.setDisplayListener(bannerListener);
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        // Preloads the first rewarded video so it can be shown without a fetch.
        HZIncentivizedAd.fetch();

        skaitliukas = 0;
        // A session that resumes within 5000 ms keeps the same Flurry session.
        Prime31.FlurryAnalytics.setContinueSessionMillis(5000);
        Prime31.FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", false);
        Prime31.PlayGameServices.authenticate();
    }

    public static void showInterstitial() {
        // Passes on the first count and on every multiple of 5: counts 1, 5 and 10 pass, 2 to 4 do
        // not, and 0 also passes because 0 % 5 is 0.
        if (skaitliukas == 1 || skaitliukas % 5 == 0) {
            // A stored ads value above 0 turns interstitials off; BatchStart sets it when a NOADS
            // feature is redeemed or restored.
            if (PlayerPrefs.GetInt("ads") <= 0) {
                if (HZInterstitialAd.isAvailable())
                {
                    HZInterstitialAd.show();
                }
                else
                {
                    // When no ad is cached, this call only fetches one, so nothing is shown now
                    // but a later call can show it.
                    HZInterstitialAd.fetch();
                }
            }
        }
    }

    public void updateCoinsAnimation()
    {
        // Restarts the addcoins animation from its first frame and plays the sound at index 4. It
        // then adds reward to the saved total, so 20 becomes 25, saves at once and has cns redraw
        // the count.
        addcoins.Play("addcoins", -1, 0);
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[4]);
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + reward);
        PlayerPrefs.Save();
        cns.updateCoins();
    }
}
