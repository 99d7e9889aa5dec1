/*
 * Plays the click sound, logs a Flurry event and opens the Facebook page in the browser.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour {

    public void fb()
    {
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        Prime31.FlurryAnalytics.logEvent("Facebook pressed");
        Application.OpenURL("http://facebook.seltenix.example");
    }
}
