/*
 * Plays the click sound and logs an analytics event, then opens the Play Games achievements screen
 * if the player is signed in, or starts sign-in otherwise.
 */
using UnityEngine;
using Prime31;

public class Achievements : MonoBehaviour {

    public void loadAchievements()
    {

        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        Prime31.FlurryAnalytics.logEvent("Achievements pressed");

        if (Prime31.PlayGameServices.isSignedIn())
        {
            Prime31.PlayGameServices.showAchievements();
        }
        else
        {
            Prime31.PlayGameServices.authenticate();
        }
    }
}
