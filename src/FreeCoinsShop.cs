/*
 * Shop version of the rewarded-ad button. It is opaque and clickable only while a rewarded ad is
 * available; otherwise it is half transparent and disabled, and a fetch is requested. State is
 * refreshed on Start and on every enable.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class FreeCoinsShop : MonoBehaviour 
{
    public coinsUpdate cns;
    public Animator addcoins;

    void Start()
    {
        updateStatus();
    }

    void OnEnable()
    {
        updateStatus();
    }
    
    public void updateStatus()
    {
        if (HZIncentivizedAd.isAvailable("default"))
        {    
            GetComponent<Image>().color = new Color32(255,255,255,255);
            GetComponent<Button>().interactable = true;
        }
        else
        {
            HZIncentivizedAd.fetch("default");
            // An alpha of 125 out of 255 gives the half-transparent disabled look.
            GetComponent<Image>().color = new Color32(255,255,255,125);
            GetComponent<Button>().interactable = false;
        }
    }
    
    public void showReward()
    {
        // Unlike FreeCoins, no fetch is requested here when no ad is ready.
        if (HZIncentivizedAd.isAvailable("default"))
        {
            FlurryAnalytics.logEvent("Free coins (shop)", false);
            HZIncentivizedAd.show("default");
        }
    }

}
