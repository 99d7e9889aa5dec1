/*
 * Button handler that logs an event, plays a sound and swaps the main menu for the more window,
 * activating the window before the menu is hidden.
 */
using UnityEngine;
using Prime31;

public class More : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject moreWindow;

    public void more()
    {
        FlurryAnalytics.logEvent("More", false);
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);

        moreWindow.SetActive(true);
        mainMenu.SetActive(false);
    }

}
