// A plain stand-in for the Chartboost ad SDK, which is not rebuilt here: it only logs that an
// interstitial ad was asked for.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public class CBExternal
    {
        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: interstitial asked for");
        }
    }
}
