using UnityEngine;

public class consentAwake : MonoBehaviour
{
    void Awake()
    {
        // Any positive value counts, and btn_ok and btn_moreinfo both store 1.
        if (PlayerPrefs.GetInt("consent") > 0)
        {
            gameObject.SetActive(false);    // deactivate window if user agreed with privacy terms
        }   
    }
}
