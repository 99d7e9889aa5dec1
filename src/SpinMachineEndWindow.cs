/*
 * Runs the 50-coin prize spin from the end window. updateVisibility shows the spin button only at
 * 50 or more coins and shifts it right when a rewarded ad is ready, which pairs it with the
 * FreeCoins button; FreeCoins calls this method on each of its refreshes. spin charges the coins,
 * hides the squirrels, and swaps the end window for the machine and its background, restarting
 * both animations at normal speed.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class SpinMachineEndWindow : MonoBehaviour
{
    public Image btn_image;
    public FreeCoins freeCoins;
    public RectTransform button;
    
    public GameObject endWindow;
    public GameObject machineWindow;
    public GameObject coins;
    
    public GameObject koala;
    public GameObject machineFonas;


    void Start()
    {
        updateVisibility();
    }

    void OnEnable()
    {
        updateVisibility();
    }

    public void updateVisibility()
    {
        // Uses the same 50-coin threshold as spin, so the button and the guard agree on when a
        // spin is possible.
        if (PlayerPrefs.GetInt("coins") < 50)
        {   
            btn_image.enabled = false;
        }
        else
        {
            btn_image.enabled = true;
            if (HZIncentivizedAd.isAvailable("default"))
            {
                button.anchoredPosition = new Vector2(110, -201);   // show spin and free coins buttons
            }
            else
            {
                button.anchoredPosition = new Vector2(0, -201);     // show only spin button
            }
        }
    }

	public void spin()
	{
		// The check repeats here because the stored balance may have changed since the button was
		// last refreshed.
		if(PlayerPrefs.GetInt("coins") >= 50)
		{
			FlurryAnalytics.logEvent("Spin machine (end window)", false);

            // Set to 0 here and to 1 by SpinMachineSelect, so code that reads this value can tell
            // which window started the spin.
            KoalaControl.last = 0;

            foreach (GameObject squirrel in SquirrelManager.sm.squirrels_left)
            {
                // The squirrels are only hidden, not destroyed as in Retry.
                squirrel.GetComponent<SpriteRenderer>().enabled = false;
            }
            SquirrelManager.sm.squirrels_left.Clear();

            foreach (GameObject squirrel in SquirrelManager.sm.squirrels_right)
            {
                squirrel.GetComponent<SpriteRenderer>().enabled = false;
            }

			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[4]);

			// Example: 130 coins become 80.
			PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 50);
			PlayerPrefs.Save();

			// Speeds are reset to 1 because ExitMachine leaves the background animator at -1 for
			// its reverse exit.
			machineFonas.GetComponent<Animator>().speed = 1;
			machineWindow.GetComponent<Animator>().speed = 1;

			endWindow.SetActive(false);
			machineFonas.SetActive(true);
			// Layer -1 with normalized time 0 restarts each clip from its first frame.
			machineFonas.GetComponent<Animator>().Play("machine_fonas",-1 , 0);
			machineWindow.SetActive(true);
			machineWindow.GetComponent<Animator>().Play("prize_machine_appear",-1 , 0);
			coins.SetActive(false);
		}
    }
}
