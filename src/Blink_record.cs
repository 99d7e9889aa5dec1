/*
 * While SquirrelManager.record is set, switches every half second between the score and img in a
 * one-second cycle; otherwise it shows the score. OnEnable starts in the score state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blink_record : MonoBehaviour
{

    private float timer;
    public GameObject score;
    public Image img;

    void OnEnable()
    {
        img.enabled = false;
        score.SetActive(true);
    }

    void Update()
    {
        if (SquirrelManager.record)
        {
            timer += Time.deltaTime;
            if (timer < .5f)
            {
                score.SetActive(true);
                img.enabled = false;
            }
            else if (timer < 1f)
            {
                score.SetActive(false);
                img.enabled = true;

            }
            else
            {
                // At one second the timer restarts, and on that frame the image stays shown.
                timer = 0;
            }
        }
        else
        {
            score.SetActive(true);
            img.enabled = false;
        }
    }
}
