/*
 * Consent button that records consent and hides its parent window; the saved flag also makes
 * consentAwake turn the window off on later launches.
 */
using UnityEngine;
using Prime31;

public class btn_ok : MonoBehaviour
{
    public void ok()
    {
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        FlurryAnalytics.logEvent("Consent: ok", false);
        
        PlayerPrefs.SetInt("consent", 1);
        PlayerPrefs.Save();
        
        transform.parent.gameObject.SetActive(false);
    }
}
