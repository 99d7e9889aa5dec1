// Stand-in for the Batch offers plug-in (Batch.BatchPlugin and its Ads, Push and Unlock modules,
// Config, Offer, FailReason, CodeErrorInfoType, Application): a plain replacement with no offer server.
// An offer or restorable features reach the game only when a test hands them in (Unlock.Redeem,
// Unlock.restorable); Restore with none answers RestoreSuccess with an empty list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Batch
{
    public class BatchPlugin : MonoBehaviour
    {
        public readonly AdsModule Ads = new AdsModule();
        public readonly PushModule Push = new PushModule();
        public readonly UnlockModule Unlock = new UnlockModule();
        public void StartPlugin(Config config) => Debug.Log("[offers] started");
    }

    public class AdsModule
    {
        public bool AutoLoad;
        public void Setup() { }
    }

    public class PushModule
    {
        public string GCMSenderID;
    }

    public class UnlockModule
    {
        public event Action<Offer> RedeemAutomaticOffer;
        public event Action<List<Feature>> RestoreSuccess;
        public event Action<FailReason> RestoreFailed;

        /// <summary>What the offer server would restore. Only a test sets it.</summary>
        public static List<Feature> restorable = new List<Feature>();

        public void Restore()
        {
            Debug.Log("[offers] restore: " + restorable.Count + " features");
            RestoreSuccess?.Invoke(restorable);
        }

        /// <summary>Hands in an offer, as the offer server would. Only a test calls it.</summary>
        public void Redeem(Offer offer) => RedeemAutomaticOffer?.Invoke(offer);
    }

    public class Config
    {
        public string AndroidAPIKey;
    }

    public class Offer
    {
        public Offer(List<Feature> features, List<Resource> resources, Dictionary<string, string> additionalParameters)
        {
            Features = features;
            Resources = resources;
            AdditionalParameters = additionalParameters;
        }
        public List<Feature> Features { get; }
        public List<Resource> Resources { get; }
        public Dictionary<string, string> AdditionalParameters { get; }
    }

    public enum FailReason { }

    public enum CodeErrorInfoType { }

    public class Application { }
}
