/*
 * Skips the call when the ads flag is set; otherwise AdsManager applies its counter check.
 */
using UnityEngine;

public class ShowInterstitial : MonoBehaviour{
    void showInterstitial()
    {
        if (PlayerPrefs.GetInt("ads") <= 0)
        {
            AdsManager.showInterstitial();
        }
    }
}
