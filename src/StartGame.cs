/*
 * Handles the start button. When KoalaControl is disabled, it resets the score display, shows the
 * score and coins, plays the jump sound and restarts the koala and the squirrel manager. Otherwise
 * it only hides this panel and the tutorial and sets Time.timeScale back to 1.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

	public GameObject tutorial;
	public GameObject koala;
	public GameObject score;
	public GameObject coins;
	public Sprite zero;

	public void startGame(){
		if(!koala.transform.GetComponent<KoalaControl>().enabled){
			// Lays the score digits out 64 units apart and hides them, so only the first digit,
			// set to zero, shows "0".
			for (int i = 0; i < score.transform.childCount; i++) {
				score.transform.GetChild(i).transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(i*64.0f,0.0f);
				score.transform.GetChild(i).gameObject.SetActive(false);
			}
	        score.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = zero;
			score.transform.GetChild(0).gameObject.SetActive(true);
			
			score.SetActive(true);
			coins.SetActive(true);

			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[3]);

			// The koala is enabled before restart, which also makes the next press take the resume
			// branch.
			koala.transform.GetComponent<KoalaControl>().enabled = true;
			koala.transform.GetComponent<KoalaControl>().restart();

			// Finds the manager by the "SM" tag; its restart also zeroes the static score and
			// coins.
			GameObject.FindGameObjectWithTag("SM").transform.GetComponent<SquirrelManager>().enabled = true;
			GameObject.FindGameObjectWithTag("SM").transform.GetComponent<SquirrelManager>().restart();

			this.gameObject.SetActive(false);
			tutorial.SetActive(false);
		}else{

			this.gameObject.SetActive(false);
			tutorial.SetActive(false);

			Time.timeScale = 1.0f;
		}
	}
}
