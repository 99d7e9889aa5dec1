/*
 * When enabled, draws the current score and the saved best score as digit sprites under two parent
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;

public class ScoreTable : MonoBehaviour {

	public GameObject score;
	public GameObject best;
	public List<Sprite> numbers; // array for score

	void OnEnable() {
		createScore (score, SquirrelManager.score);
		createScore (best, PlayerPrefs.GetInt ("best"));
	}

	void createScore(GameObject scoreObj, int score) {
		// Scores above 9999 are not drawn, and the slots keep their previous state.
		if (score <= 9999) {
			for (int i = 0; i < scoreObj.transform.childCount; i++) {
				scoreObj.transform.GetChild (i).transform.GetComponent<RectTransform>().anchoredPosition = new Vector2 (i * 28, 0);
				scoreObj.transform.GetChild (i).gameObject.SetActive (false);
			}
			string scoreText = score.ToString ();
			// Slots start at i * 28, and each digit shifts by (n - 1) * 14 to center them; for 305
			// the slots at 0, 28 and 56 end at -28, 0 and 28.
			for (int i = 0; i < scoreText.Length; i++) {
				scoreObj.transform.GetChild (i).transform.GetComponent<RectTransform>().anchoredPosition += new Vector2 (-(scoreText.Length - 1) * 14, 0);
				scoreObj.transform.GetChild (i).gameObject.SetActive (true);
				scoreObj.transform.GetChild (i).GetComponent<Image>().sprite = numbers[int.Parse (scoreText [i].ToString())];
			}
		}
	}
}
