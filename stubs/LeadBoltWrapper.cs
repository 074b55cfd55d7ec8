// A plain stand-in for the LeadBolt ad SDK's wrapper, which is not rebuilt here: it only logs
// that an interstitial ad was asked for.
using UnityEngine;

public class LeadBoltWrapper
{
    public static void LoadInterstitial()
    {
        Debug.Log("LeadBolt: interstitial asked for");
    }
}
