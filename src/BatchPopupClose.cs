/*
 * Hides the assigned popup object when invoked, for example from a button.
 */
using UnityEngine;

public class BatchPopupClose : MonoBehaviour {
    public GameObject popup;

    public void closePopUp()
    {
        popup.SetActive(false);
    }
}
