/*
 * Closes character select and saves the chosen character if it is free or owned, then shows only
 * the saved character under the koala.
 */
using UnityEngine;

public class Back_Select : MonoBehaviour {

	public GameObject mainMenu;
	public GameObject charSelect;
    public GameObject coins;
    public GameObject koala;

    public GameObject charSelect2;

    public static string selected;

	public void back(){
        Prime31.FlurryAnalytics.logEvent("Back (select)");
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
        charSelect.SetActive(false);
        charSelect2.SetActive(false);
        coins.SetActive(false);
        mainMenu.SetActive(true);

        // char0 is always allowed, while other characters need a positive owned flag under their
        // own key; for "char3", Substring(4) saves 3.
        if (selected == "char0" || PlayerPrefs.GetInt(selected) > 0)
        {
            PlayerPrefs.SetInt("selected", int.Parse(selected.Substring(4)));
            PlayerPrefs.Save(); 
        }

    
        // The search includes inactive children and the koala root itself, so this hides the root,
        // which is reactivated below.
        foreach(Transform child in koala.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.SetActive(false);
            if (child.name == "char" + PlayerPrefs.GetInt("selected"))
                child.gameObject.SetActive(true);
        }
        
        koala.SetActive(true);

        
	}
}
