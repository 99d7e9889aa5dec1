/*
 * Logs a download event, hides the popup and opens linkas, which BatchStart replaces with the link
 * from an offer.
 */
using UnityEngine;

public class BatchCrossLink : MonoBehaviour 
{
    public GameObject popup;

    public static string linkas = "market://search?q=pub:UAB Seltenix";

    public void openLink()
    {
        Prime31.FlurryAnalytics.logEvent("Download");
        popup.SetActive(false);
        Application.OpenURL(linkas);
    }
}
