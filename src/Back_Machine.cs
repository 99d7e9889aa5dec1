/*
 * Leaves the machine screen: if KoalaControl.last is 0 it reopens the end window and the koala,
 * otherwise it reopens character select, then it hides the machine and shows the coins.
 */
using UnityEngine;

public class Back_Machine : MonoBehaviour {


    public GameObject charSelect;
    public GameObject coins;
    public GameObject koala;
    public GameObject machine;
    public GameObject endWindow;

    public void back()
    {
        Prime31.FlurryAnalytics.logEvent("Back (machine)");
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        if (KoalaControl.last == 0)
        {
            endWindow.SetActive(true);
            koala.SetActive(true);
        }
        else
        {
            charSelect.SetActive(true);
        }

        machine.SetActive(false);
        coins.SetActive(true);
    }
}
