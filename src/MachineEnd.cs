/*
 * Finishes a machine animation sequence: depending on KoalaControl.last it either restores
 * squirrels and the character and opens the end window, or shows both character-selection objects;
 * in either case it then hides the machine and shows the coins. The two sound methods play audio
 * sources 7 and 8.
 */
using UnityEngine;

public class MachineEnd : MonoBehaviour {

	public GameObject charSelect;
	public GameObject charSelect2;
	public GameObject coins;
	public GameObject koala;
	public GameObject machine;
	public GameObject endWindow;

	public void machinesEnd() {
		if (KoalaControl.last == 0) {
			foreach (GameObject squirrel in SquirrelManager.sm.squirrels_left) {
				squirrel.GetComponent<SpriteRenderer> ().enabled = true;
			}
			// Only the left list is emptied after its renderers are re-enabled; the right list
			// keeps its squirrels.
			SquirrelManager.sm.squirrels_left.Clear ();
			foreach (GameObject squirrel in SquirrelManager.sm.squirrels_right) {
				squirrel.GetComponent<SpriteRenderer> ().enabled = true;
			}
			koala.SetActive (true);
			// The object named "Koala" is skipped so the root stays active; the selected character
			// child is activated with its renderer hidden.
			foreach (Transform go in koala.GetComponentsInChildren<Transform>(true)) {
				if (go.name != "Koala") {
					go.gameObject.SetActive (false);
					if (go.name == "char" + PlayerPrefs.GetInt ("selected")) {
						go.GetComponent<SpriteRenderer>().enabled = false;
						go.gameObject.SetActive (true);
					}
				}
			}
			endWindow.SetActive (true);
		} else {
			charSelect.SetActive (true);
			charSelect2.SetActive (true);
		}
		machine.SetActive (false);
		coins.SetActive (true);
	}

	public void playAppearSound () {
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [7]);
	}

	public void playDisappearSound () {
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [8]);
	}
}
