/*
 * Counts elapsed time and disables itself after 60 seconds, resetting the timer to 0 first.
 */
using UnityEngine;

public class AdsTimer : MonoBehaviour
{
    public float timer;
    void Start()
    {
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 60)
        {
            timer = 0;
            GetComponent<AdsTimer>().enabled = false;
        }
    }
}
