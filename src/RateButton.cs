/*
 * Logs an event, plays a sound and opens the game's store page through a market URI.
 */
using UnityEngine;
using Prime31;

public class RateButton : MonoBehaviour
{
    public void rate()
    {
        FlurryAnalytics.logEvent("Rate", false);
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);

        Application.OpenURL("market://details?id=seltenix.koalakeen");
    }
}
