/*
 * The public native ad callbacks take nothing or an error string, and the internal ones add an int
 * uniqueId first.
 */
namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();

    public delegate void FBNativeAdBridgeErrorCallback(string error);

    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);

    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
}
