/*
 * Returns from a game to the main menu. It destroys every squirrel in both SquirrelManager lists,
 * clears the lists, resets the score and swaps the panels. It then restores the koala to visible
 * and idle, at its start position and scale.
 */
using UnityEngine;

public class Back : MonoBehaviour {

    public GameObject mainMenu;
    public GameObject gameOverWindow;
    public GameObject koala;
    public GameObject inGame;
    public GameObject coins;

    public void back()
    {
        Prime31.FlurryAnalytics.logEvent("Back");
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        
        foreach(GameObject go in SquirrelManager.sm.squirrels_left)
        {
            Destroy(go);
        }
        SquirrelManager.sm.squirrels_left.Clear();

        foreach (GameObject go in SquirrelManager.sm.squirrels_right)
        {
            Destroy(go);
        }
        coins.SetActive(false);
        inGame.SetActive(false);
        SquirrelManager.sm.squirrels_right.Clear();

        SquirrelManager.score = 0;
        mainMenu.SetActive(true);
        gameOverWindow.SetActive(false);
        koala.SetActive(true);
        // Turns each direct child's SpriteRenderer back on; each direct child must have one, or
        // GetComponent returns null and this throws.
        for (int i = 0; i < koala.transform.childCount; i++)
        {
            koala.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
        }
        koala.GetComponentInChildren<Animator>().Play("koala_idle", -1, 0);
        // Fixed menu position and unit scale of the koala.
        koala.transform.position = new Vector2(-2.165f, -0.47f);
        koala.transform.localScale = new Vector2(1f, 1f);
    }
}
