/*
 * Runs the same 50-coin prize spin from the character select windows. The button is opaque and
 * clickable at 50 or more coins and is half transparent and disabled below that; it is refreshed
 * on Start and on each enable. spin checks the balance again, records which window started it,
 * deducts 50 coins and replaces both select windows with the machine and its background.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class SpinMachineSelect : MonoBehaviour
{
    public Image btn_image;
    public GameObject charSelectWindow;
    public GameObject charSelectWindow2;
    public GameObject machineWindow;
    public GameObject machineFonas;
    public GameObject coins;
       
    void Start()
    {
        updateVisibility();
    }

    void OnEnable()
    {
        updateVisibility();
    }

    void updateVisibility()
    {
        if (PlayerPrefs.GetInt("coins") < 50)
        {
            btn_image.color = new Color32(255, 255, 255, 125);  // half transparent button
            GetComponent<Button>().interactable = false;        // button unavailable
        }
        else
        {
            btn_image.color = new Color32(255, 255, 255, 255);  // opaque button
            GetComponent<Button>().interactable = true;         // button available
        }
    }
    
	public void spin()
	{
		// Checked again because the balance can change while the window stays enabled.
		if(PlayerPrefs.GetInt("coins") >= 50)
		{
			FlurryAnalytics.logEvent("Spin machine (select window)", false);

            KoalaControl.last = 1;      // to run proper spin with given koala number

			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[4]);

			PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 50);
			// Saving right away writes the new balance before the machine animations start.
			PlayerPrefs.Save();

			charSelectWindow.SetActive(false);
			charSelectWindow2.SetActive(false);
			// Speeds are reset to 1 because ExitMachine leaves the background animator at -1.
			machineFonas.GetComponent<Animator>().speed = 1;
			machineWindow.GetComponent<Animator>().speed = 1;
			machineFonas.SetActive(true);
			machineFonas.GetComponent<Animator>().Play("machine_fonas",-1 , 0);
			machineWindow.SetActive(true);
			machineWindow.GetComponent<Animator>().Play("prize_machine_appear",-1 , 0);
			coins.SetActive(false);
		}
    }

}
