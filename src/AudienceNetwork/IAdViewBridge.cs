/*
 * Declares an internal contract for ad views addressed by integer handles: Create returns the id
 * that Load, Show, DisableAutoRefresh, Release and the event registrations then take.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace AudienceNetwork
{
    internal interface IAdViewBridge
    {
        int Create(string placementId, AdView adView, AdSize size);

        int Load(int uniqueId);

        bool Show(int uniqueId, double x, double y, double width, double height);

        void DisableAutoRefresh(int uniqueId);

        void Release(int uniqueId);

        /// <summary>
        /// Each On method registers a callback for one handle's event, and OnError's callback
        /// receives the error text.
        /// </summary>
        void OnLoad(int uniqueId, FBAdViewBridgeCallback callback);
        void OnImpression(int uniqueId, FBAdViewBridgeCallback callback);
        void OnClick(int uniqueId, FBAdViewBridgeCallback callback);
        void OnError(int uniqueId, FBAdViewBridgeErrorCallback callback);
        void OnFinishedClick(int uniqueId, FBAdViewBridgeCallback callback);
    }
}
