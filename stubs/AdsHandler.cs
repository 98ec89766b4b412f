// Stand-in for the ad service, not rebuilt: it logs what it was asked and shows no ad.
using UnityEngine;

public class AdsHandler
{
    public static AdsHandler Instance = new AdsHandler();

    public void LoadAd() => Debug.Log("AdsHandler.LoadAd");

    public void ShowRewardedAd() => Debug.Log("AdsHandler.ShowRewardedAd");
}
