/*
 * Plays the click sound, logs the event, hides the more panel and shows the main menu.
 */
using UnityEngine;

public class Back_More : MonoBehaviour {

    public GameObject mainMenu;
    public GameObject more;

    public void back()
    {
        Prime31.FlurryAnalytics.logEvent("Back (more)");
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        more.SetActive(false);
        mainMenu.SetActive(true);
    }
}
