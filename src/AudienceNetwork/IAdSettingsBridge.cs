/*
 * Declares an internal contract for adding test device IDs and setting a URL prefix.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace AudienceNetwork
{
    internal interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
    }
}
