// Stand-in for the ad service (GMHZ_Show, and the FyberPlugin namespace that paidSetup.cs imports).
// No ad is shown: an ad is ready unless a test turns IncentivizedAvailable off, a rewarded ad counts
// as watched at once, and an interstitial only writes a line.
using System;
using UnityEngine;

namespace FyberPlugin { }

public class GMHZ_Show
{
    public static GMHZ_Show Instance { get; } = new GMHZ_Show();
    public static bool IncentivizedAvailable = true;
    public static event Action IncentivizedComplited;
    public static event Action IncentivizedIncomplited;

    public void ShowIncentivized()
    {
        if (IncentivizedAvailable) IncentivizedComplited?.Invoke();
        else IncentivizedIncomplited?.Invoke();
    }

    public void ShowNow() => Debug.Log("Interstitial ad");
}
