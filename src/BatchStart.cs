/*
 * Starts the Batch plugin, hides both offer popups, and turns redeemed offers into popups and
 * saved rewards. Awake finds the popups by tag and deactivates them; the lookup has to happen
 * while they are still active, because tag search finds only active objects. On first launch it
 * restores purchases once. A NOADS feature, whether redeemed or restored, sets the ads flag that
 * turns interstitials off.
 */
using UnityEngine;
using System.Collections.Generic;
using Batch;

public class BatchStart : MonoBehaviour
{
	public BatchPlugin BatchPlugin;

    private GameObject popUpCross;
    private GameObject popUpBatch;

    void Awake()
    {
        popUpBatch = GameObject.FindGameObjectWithTag("BatchPopUp");
        popUpCross = GameObject.FindGameObjectWithTag("BatchCross");
        popUpCross.SetActive(false);
        popUpBatch.SetActive(false);
    }

	void Start()
	{
		BatchPlugin.Ads.AutoLoad = false;
		BatchPlugin.Ads.Setup();
		BatchPlugin.Unlock.RedeemAutomaticOffer += BatchRedeemAutomaticOffer;
		BatchPlugin.Push.GCMSenderID = "YOUR_GCM_SENDER_ID";
		
		Config config = new Config();
		
		config.AndroidAPIKey = "YOUR_BATCH_ANDROID_API_KEY";
		
		BatchPlugin.StartPlugin(config);

        BatchPlugin.Unlock.RestoreSuccess += BatchRestoreSuccess;
        BatchPlugin.Unlock.RestoreFailed += BatchRestoreFailed;

        // The Batch key records that restore has already run, so it is 0 on first launch and 1 on
        // every later launch, which skips the restore.
        if (PlayerPrefs.GetInt("Batch") <= 0)
        {
            PlayerPrefs.SetInt("Batch", 1);
            PlayerPrefs.Save();
            BatchPlugin.Unlock.Restore();
        }
	}
	
	void BatchRedeemAutomaticOffer(Offer offer)
	{
        bool isCross = false;
        // A CROSS resource makes the whole offer a cross-promotion: the popup shows the offer's
        // message and link, and the offer grants no rewards.
        foreach (Resource r in offer.Resources)
        {
            string res_ref = r.Reference;

            if (res_ref == "CROSS") //prekrstos nuoroda
            {
                popUpCross.SetActive(true);
                // The message text is expected on the popup's child at index 4.
                popUpCross.transform.GetChild(4).GetComponent<UnityEngine.UI.Text>().text = offer.AdditionalParameters["reward_message"];
                BatchCrossLink.linkas = offer.AdditionalParameters["link"];
                isCross = true;
                break;
            }
        }

        if (!isCross)
        {
            string msg = string.Empty;

            msg += offer.AdditionalParameters["reward_message"];

            popUpBatch.SetActive(true);
            popUpBatch.GetComponentInChildren<UnityEngine.UI.Text>().text = msg;

            foreach (Feature f in offer.Features)
            {
                string feat_ref = f.Reference;
                if (feat_ref == "NOADS")
                {
                    PlayerPrefs.SetInt("ads", 1);
                    PlayerPrefs.Save();
                }
            }

            foreach (Resource r in offer.Resources)
            {
                string res_ref = r.Reference;
                int res_quant = r.Quantity;
                if (res_ref == "LIVES")
                {
                    // Lives are capped at 1: with 0 stored and 3 redeemed, 1 is saved.
                    PlayerPrefs.SetInt("lives", Mathf.Min(1, PlayerPrefs.GetInt("lives") + res_quant));
                    PlayerPrefs.Save();
                }
                else if (res_ref == "COINS")
                {
                    // Coins have no cap: 10 stored plus 50 redeemed saves 60.
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + res_quant);
                    PlayerPrefs.Save();
                }
            }
        }
    }

    /// <summary>
    /// Only the NOADS feature is acted on; other restored features are ignored.
    /// </summary>
    void BatchRestoreSuccess(List<Batch.Feature> features)
    {

        foreach (Feature f in features)
        {
            string feat_ref = f.Reference;
            if (feat_ref == "NOADS")
            {
                PlayerPrefs.SetInt("ads", 1);
                PlayerPrefs.Save();
            }
        }
    }

    void BatchRestoreFailed(FailReason reason)
    {

    }
}
