/*
 * Plays the click sound, logs the event, hides the shop panel held in more, shows the main menu
 * and hides the coin counter.
 */
using UnityEngine;

public class Back_Shop : MonoBehaviour {

    public GameObject mainMenu;
    public GameObject more;
    public GameObject coins;

    public void back()
    {
        Prime31.FlurryAnalytics.logEvent("Back (shop)");
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        more.SetActive(false);
        mainMenu.SetActive(true);
        coins.SetActive(false);
    }
}
