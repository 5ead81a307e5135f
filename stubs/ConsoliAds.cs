// Stand-in for the ConsoliAds interstitial ad service, which this machine lacks: no ad network is
// reached; ShowAd keeps and prints the scene index that an interstitial was shown for.
using System;
using System.Collections.Generic;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public readonly List<int> shown = new List<int>();

    public void ShowAd(int sceneIndex)
    {
        shown.Add(sceneIndex);
        Console.WriteLine($"ConsoliAds: interstitial shown for scene {sceneIndex}");
    }
}
