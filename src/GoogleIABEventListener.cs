/*
 * Handles Google Play billing callbacks for the game's four products while the component is
 * enabled. Once billing is reported as supported, it queries inventory. The result is stored for
 * AdsManager, and an owned ad-removal product sets the persistent ads flag. A successful purchase
 * either sets that flag or, for coin packs, is consumed, and only the consume-success callback
 * adds coins, plays the effects and refreshes the coin display.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoogleIABEventListener : MonoBehaviour
{
    public coinsUpdate cns;
    public Animator addcoins;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static manager events from calling
    /// into a disabled or destroyed listener.
    /// </summary>
    void OnEnable()
    {
        // Listen to all events
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }
    
    void billingSupportedEvent()
    {
        // Product ids queried for details and ownership; purchaseSucceededEvent and
        // consumePurchaseSucceededEvent match on these same strings.
        var skus = new[] { "seltenix.koalakeen.noads", "seltenix.koalakeen.coins1", "seltenix.koalakeen.coins2", "seltenix.koalakeen.coins3" };
        GoogleIAB.queryInventory( skus );
    }

    /// <summary>
    /// Left empty: when billing is unsupported, no inventory query follows and nothing else
    /// happens.
    /// </summary>
    void billingNotSupportedEvent( string error )
    {
    }

    void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
    {        
        Prime31.Utils.logObject( purchases );
        Prime31.Utils.logObject( skus );
        
        // The full product list goes into a static field on AdsManager so other code can read it.
        AdsManager.skus = skus;

        // The scan runs only when the flag is 0 or missing (GetInt returns 0), so an ad-removal
        // product already owned on the account restores the flag locally.
        if (PlayerPrefs.GetInt("ads") <= 0)
        {
            foreach (var purchase in purchases)
            {
                if (purchase.productId == "seltenix.koalakeen.noads")
                {
                    PlayerPrefs.SetInt("ads", 1);
                    PlayerPrefs.Save();
                    // One match is enough, since the flag has already been saved.
                    break;
                }
            }
        }
    }

    void queryInventoryFailedEvent( string error )
    {
    }

    void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
    {
    }

    void purchaseSucceededEvent( GooglePurchase purchase )
    {
        // Ad removal is not consumed, so it stays owned and is only recorded locally.
        if (purchase.productId == "seltenix.koalakeen.noads")
        {
            PlayerPrefs.SetInt("ads", 1);
            PlayerPrefs.Save();
        }
        else        // coin packages can be bought more than once, so consume purchase
        {
            // No coins are added here; they come in consumePurchaseSucceededEvent, so a coin
            // purchase whose consume fails grants nothing.
            GoogleIAB.consumeProduct(purchase.productId);        
        }
    }

    void purchaseFailedEvent( string error, int response )
    {
    }

    void consumePurchaseSucceededEvent( GooglePurchase purchase )
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);

        // The three branches differ only in the amount added; a consumed id that matches none of
        // them adds nothing.
        if (purchase.productId == "seltenix.koalakeen.coins1")     // +50 coins   
        {
            // The animation and the display refresh run only when their objects are active, but
            // the coins are added and saved either way.
            if (addcoins.gameObject.activeSelf) {
                addcoins.Play("addcoins",-1 , 0);
            }

            // Plays the fifth AudioSource on the sound manager, the same one the spin buttons use.
            Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[4]);

            // Example: 120 stored coins become 170 after this pack; a missing key reads as 0, so a
            // first purchase gives exactly 50.
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 50);
            PlayerPrefs.Save();

            if (cns.gameObject.activeSelf) {
                cns.updateCoins();
            }
        }
        else if (purchase.productId == "seltenix.koalakeen.coins2") // +110 coins
        {
            if (addcoins.gameObject.activeSelf) {
                addcoins.Play("addcoins",-1 , 0);
            }

            Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[4]);

            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 110);
            PlayerPrefs.Save();

            if (cns.gameObject.activeSelf) {
                    cns.updateCoins();
                }
        }
        else if (purchase.productId == "seltenix.koalakeen.coins3") // +250 coins
        {
            if (addcoins.gameObject.activeSelf) {
                addcoins.Play("addcoins",-1 , 0);
            }

            Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[4]);

            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 250);
            PlayerPrefs.Save();

            if (cns.gameObject.activeSelf) {
                    cns.updateCoins();
                }
        }
    }

    void consumePurchaseFailedEvent( string error )
    {
        // Only logged; the coins for that purchase are not added.
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }
}
