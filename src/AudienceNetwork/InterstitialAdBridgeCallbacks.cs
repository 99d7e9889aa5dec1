/*
 * The public interstitial callbacks take nothing or an error string, and the internal ones also
 * carry an int uniqueId first.
 */
namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();

    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);

    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
}
