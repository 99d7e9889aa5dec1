/*
 * Logs an event and opens the store search for the publisher's games.
 */
using UnityEngine;
using Prime31;

public class MoreGames : MonoBehaviour
{
    public void more()
    {
        FlurryAnalytics.logEvent("More games");
        Application.OpenURL("market://search?q=pub:UAB Seltenix");
    }
}
