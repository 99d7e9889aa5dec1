/*
 * Button handler that plays a sound, logs an event and opens the game's social profile page in the
 * browser.
 */
using UnityEngine;
using Prime31;

public class Twitter : MonoBehaviour
{
    public void tw()
    {     
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        FlurryAnalytics.logEvent("Twitter pressed", false);
        
        Application.OpenURL("https://www.twitter.com/Seltenix");
    }
}
