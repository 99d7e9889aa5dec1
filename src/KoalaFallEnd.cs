/*
 * Hides this sprite, turns off the in-game object, plays audio source 1 and shows the game-over
 * window.
 */
using UnityEngine;

public class KoalaFallEnd : MonoBehaviour {

	public GameObject gameOverWindow;
	public GameObject inGame;

	public void gameOverAppear() {
		transform.GetComponent<SpriteRenderer> ().enabled = false;
		inGame.SetActive (false);
		Sounds.manager.GetComponent<Sounds> ().PlayOnce (Sounds.manager.GetComponents<AudioSource> () [1]);
		gameOverWindow.SetActive (true);
	}
}
