/*
 * Starts a round from the main menu: it hides the menu, shows the in-game object with all but its
 * last child enabled, and moves the koala's first child back to the local origin.
 */
using UnityEngine;
using Prime31;

public class PlayGame : MonoBehaviour {

	public GameObject mainMenu;
	public GameObject inGame;
	public GameObject koala;
	public GameObject tutorial;
	
	public void playGame()
	{
		FlurryAnalytics.logEvent("Play", false);
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);

		mainMenu.SetActive(false);
		inGame.SetActive(true);

        // The loop stops one short of childCount so the last child is left for the explicit
        // deactivation below.
        for (int x = 0; x < inGame.transform.childCount - 1; x++)
        {
            inGame.transform.GetChild(x).gameObject.SetActive(true);
        }

        // Increments the AdsManager counter once per started round; Retry does the same.
        AdsManager.skaitliukas++;
        inGame.transform.GetChild(inGame.transform.childCount - 1).gameObject.SetActive(false);

        koala.SetActive(true);
        koala.transform.GetChild(0).transform.localPosition = Vector2.zero;
	}
}
