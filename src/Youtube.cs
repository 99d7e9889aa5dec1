using UnityEngine;
using Prime31;

/// <summary>
/// Button handler that plays a sound, logs an event and opens the game's video channel page in the
/// browser.
/// </summary>
public class Youtube : MonoBehaviour
{
    public void you()
    {   
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        FlurryAnalytics.logEvent("Youtube pressed", false);
        
        Application.OpenURL("https://www.youtube.com/user/melnotro"); 
    }
}
