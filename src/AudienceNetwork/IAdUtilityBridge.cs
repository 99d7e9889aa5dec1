/*
 * Declares an internal contract that reports device and other sizes as doubles, converts a device
 * size, and prepares.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace AudienceNetwork
{
    internal interface IAdUtilityBridge
    {
        double deviceWidth();

        double deviceHeight();

        double width();

        double height();

        double convert(double deviceSize);

        void prepare();
    }
}
