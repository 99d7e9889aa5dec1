/*
 * Restarts a round from the game over window. It zeroes the score, destroys every squirrel in both
 * lists and empties them, and puts the koala back in idle at its start position and scale. The
 * in-game children are re-enabled as in PlayGame, with the last child kept off, and the koala's
 * sprites are switched back on.
 */
using UnityEngine;
using Prime31;

public class Retry : MonoBehaviour 
{
	public GameObject gameOverWindow;
	public GameObject koala;
	public GameObject inGame;
    
	public void retry()
	{
		FlurryAnalytics.logEvent("Retry", false);
		
		SquirrelManager.score = 0;
		
		AdsManager.skaitliukas++;
		
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);

		foreach(GameObject squirrel in SquirrelManager.sm.squirrels_left)
		{
		    Destroy(squirrel);
		}
		// Clearing after Destroy drops the references to destroyed objects, so the manager starts
		// the next round with empty lists.
		SquirrelManager.sm.squirrels_left.Clear();
		
		foreach(GameObject squirrel in SquirrelManager.sm.squirrels_right)
		{
		    Destroy(squirrel);
		}
		SquirrelManager.sm.squirrels_right.Clear();

		gameOverWindow.SetActive(false);
		
        koala.GetComponentInChildren<Animator>().Play("koala_idle",-1 , 0);
		// GetComponentsInChildren includes the koala's own transform, so its local position is
		// zeroed here too before the explicit position below.
		foreach (Transform child in koala.GetComponentsInChildren<Transform>())
		{
			child.localPosition = Vector2.zero;
		}
		koala.transform.position = new Vector2(-2.165f, -0.47f);
		koala.transform.localScale = new Vector2(1, 1);
		
		koala.SetActive(false);
		inGame.SetActive(true);

		for (int x = 0; x < inGame.transform.childCount - 1; x++)
        {
            inGame.transform.GetChild(x).gameObject.SetActive(true);
        }
        
        for (var i = 0; i < koala.transform.childCount; i ++) {
			// Requires every direct child of the koala to have a SpriteRenderer; otherwise
			// GetComponent returns null and this call throws.
			koala.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
		}

		inGame.transform.GetChild(inGame.transform.childCount - 1).gameObject.SetActive(false);

        koala.SetActive(true);
	}
}
