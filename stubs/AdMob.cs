// A plain stand-in for the AdMob ad SDK, which is not rebuilt here: it only logs that an
// interstitial ad was asked for.
using UnityEngine;

public class AdMob
{
    public static void showInterstitial()
    {
        Debug.Log("AdMob: interstitial asked for");
    }
}
