// Stand-in for the ad objects "AdMobManager" (ShowAd) and "Interstitial Ad" (ShowBanner): it
// records and prints each ad it is asked to show, and shows none.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdService : MonoBehaviour
{
    public readonly List<string> shown = new List<string>();
    private void Record(string ad)
    {
        this.shown.Add(ad);
        Console.WriteLine(this.gameObject.name + " shows " + ad);
    }
    public void ShowAd() => this.Record("ad");
    public void ShowBanner() => this.Record("banner");
}
