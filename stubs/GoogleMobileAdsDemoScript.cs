// Stand-in for the Google Mobile Ads demo script, an ad service that is not rebuilt. It is compiled
// with the game (src/Game.csproj), since it answers the HUD: no interstitial or rewarded video ever
// loads here, so CheckIfVideoAvailable clears Sybefen_InGameUiController.canShowRewardAd.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript instance;
    public BannerView bannerView;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        SybefenEvents.CheckIfVideoAvailable += CheckIfVideoAvailable;
    }

    void OnDisable()
    {
        SybefenEvents.CheckIfVideoAvailable -= CheckIfVideoAvailable;
    }

    void CheckIfVideoAvailable(object obj, EventArgs args)
    {
        Sybefen_InGameUiController.canShowRewardAd = false;
    }

    public void RequestInterstitial()
    {
    }

    public void ShowInterstitial()
    {
    }
}
