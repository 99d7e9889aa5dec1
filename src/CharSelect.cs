/*
 * Opens character selection: logs the event, plays the click sound, shows the coin counter and
 * both selection panels, and hides the main menu and the koala; Back_Select undoes this.
 */
using UnityEngine;

public class CharSelect : MonoBehaviour {

    public GameObject mainMenu;
    public GameObject charSelect;
    public GameObject charSelect2;

    public GameObject coins;
    public GameObject koala;

    public void charS()
    {
        Prime31.FlurryAnalytics.logEvent("Select character");
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        coins.SetActive(true);
        charSelect.SetActive(true);
        charSelect2.SetActive(true);
        mainMenu.SetActive(false);
        koala.SetActive(false);
    }
}
