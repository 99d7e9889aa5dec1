/*
 * Button handler that logs an event, plays a sound, and opens the Play Games leaderboards when
 * signed in or starts sign-in otherwise.
 */
using UnityEngine;
using Prime31;

public class Leaderboard : MonoBehaviour
{
    public void leaderboard()
	{
		FlurryAnalytics.logEvent("Leaderboard", false);
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		
		if(PlayGameServices.isSignedIn()) {
            PlayGameServices.showLeaderboards();
        } else {
            // The leaderboard is not opened after sign-in; the player has to tap again.
            PlayGameServices.authenticate();
        }
	}
}
