/*
 * Button handler that plays a sound, logs an analytics event and starts a Google Play purchase of
 * the given product id.
 */
using UnityEngine;
using Prime31;

public class BuyInApp : MonoBehaviour
{
    public void buyInApp(string id)
    {        
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        FlurryAnalytics.logEvent("In-app buy phase");
        
        // Only starts the purchase; coins or ad removal are granted later in
        // GoogleIABEventListener's callbacks.
        GoogleIAB.purchaseProduct(id);
    }
}
