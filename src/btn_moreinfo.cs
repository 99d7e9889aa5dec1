/*
 * Consent button that plays a sound, logs an event, opens the privacy page and records consent, so
 * consentAwake turns the window off on later launches.
 */
using UnityEngine;
using Prime31;

public class btn_moreinfo : MonoBehaviour
{
    public void moreinfo()
    {
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        FlurryAnalytics.logEvent("Consent: more info", false);
        Application.OpenURL("http://www.seltenix.lt/privacy/");
        
        PlayerPrefs.SetInt("consent", 1);
        PlayerPrefs.Save();
    }
}
