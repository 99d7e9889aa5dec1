/*
 * Flips the persistent mute flag between 0 and 1 and shows the matching sprite; a missing or
 * non-positive flag counts as sound on. The sound plays before the flag changes.
 */
using UnityEngine;
using Prime31;

public class ToggleMute : MonoBehaviour
{
    public Sprite muteOn;
    public Sprite muteOff;

    void Start()
    {
        updateButton();

    }

    void updateButton()
    {
        // Any value of 0 or below, including a missing key read as 0, shows the muteOff sprite.
        if (PlayerPrefs.GetInt("mute") <= 0)
        {
            GetComponent<UnityEngine.UI.Image>().sprite = muteOff;
        }
        else
        {
            GetComponent<UnityEngine.UI.Image>().sprite = muteOn;
        }
    }

    public void toggleMute()
    {
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);

        if (PlayerPrefs.GetInt("mute") <= 0)
        {
            PlayerPrefs.SetInt("mute", 1);
            FlurryAnalytics.logEvent("Mute ON", false);
        }
        else
        {
            PlayerPrefs.SetInt("mute", 0);
            FlurryAnalytics.logEvent("Mute OFF", false);
        }

        PlayerPrefs.Save();

        // Refreshes the sprite from the value just written.
        updateButton();
    }
}
