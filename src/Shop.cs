/*
 * Button handler that logs an event, plays a sound and opens the more window with its coins
 * display on, then hides the main menu.
 */
using UnityEngine;
using Prime31;

public class Shop : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject moreWindow;
    public GameObject coins;
    
    public void shop()
    {
        FlurryAnalytics.logEvent("Shop", false);
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);


        moreWindow.SetActive(true);
        mainMenu.SetActive(false);
        coins.SetActive(true);
    }

}
