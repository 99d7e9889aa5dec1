/*
 * Controls the rewarded-ad free coins button on the end window. It is visible only when a rewarded
 * ad is ready, and it sits beside or centered depending on whether the player has the 50 coins a
 * spin costs. Each refresh also asks SpinMachineEndWindow to recompute its own button position, so
 * the two buttons stay paired.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class FreeCoins : MonoBehaviour
{
    public SpinMachineEndWindow spinMachine;
    public RectTransform rect;
    public Image img;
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
            img.enabled = true;
            if (PlayerPrefs.GetInt("coins") >= 50)
            {
                // With 50 or more coins the spin button is visible as well, so this one shifts
                // left; below 50 it is alone and centered.
                rect.anchoredPosition = new Vector2(-111,-201);
            }
            else
            {
                rect.anchoredPosition = new Vector2(0,-201);
            }
        }
        else
        {
            // No ad is ready, so one is requested and the button stays hidden until the next
            // refresh.
            HZIncentivizedAd.fetch("default");
            img.enabled = false;
        }
        spinMachine.updateVisibility();
    }
    
    public void showReward()
    {
        if (HZIncentivizedAd.isAvailable("default"))
        {
            FlurryAnalytics.logEvent("Free coins (end window)", false);
            HZIncentivizedAd.show("default");
        }
        else
        {
            // A tap with no ad ready only requests one; nothing is shown now.
            HZIncentivizedAd.fetch("default");
        }        
    }

}
