/*
 * Shows full-screen interstitial ads from three networks: Unity Ads, AdColony and AdMob. Awake
 * publishes the component as a static instance. Start configures AdColony, loads a first AdMob
 * interstitial and schedules a reload ten seconds later. ShowAds picks a network by a fixed
 * preference order while avoiding a repeat of the last one, records its choice in lastShow and
 * schedules another reload. A stored "remove-ads" value of 1 stops setup, reloads and ShowAds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;
    /// <summary>
    /// Holds "UnityAds", "AdColony" or "AdMob" for the last network shown, or null before the first
    /// show.
    /// </summary>
    private string lastShow;

    /// <summary>
    /// Set only by the AdColony request handler, and nothing in this class clears it after the ad
    /// is shown.
    /// </summary>
    private AdColony.InterstitialAd _ad;
    private GoogleMobileAds.Api.InterstitialAd interstitial;

    public string adColony_AppID;
    public string adColony_ZoneID;
    public string adMobAdUnitID;
    public bool coppa;
    public bool isTest;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        InitializeAds();
    }


    private void InitializeAds()
    {
        // With ads removed, interstitial stays null and no reload is ever scheduled.
        if (PlayerPrefs.GetInt("remove-ads") == 1) return;

        AdColony.Ads.Configure(adColony_AppID, null, new string[] { adColony_ZoneID });
        // The handler is registered once here, and it stores whichever ad the AdColony request
        // event delivers.
        AdColony.Ads.OnRequestInterstitial += ad =>
        {
            _ad = ad;
        };

        if (coppa)
        {
            interstitial = new GoogleMobileAds.Api.InterstitialAd(adMobAdUnitID);
            AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
            interstitial.LoadAd(request);
        }
        else
        {
            interstitial = new GoogleMobileAds.Api.InterstitialAd(adMobAdUnitID);
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }

        StartCoroutine("ReloadAds");

    }

    private void LoadAds()
    {
        if (PlayerPrefs.GetInt("remove-ads") == 1) return;

        // The first AdColony request happens here, so AdColony has no ad until the first reload
        // has run.
        AdColony.Ads.RequestInterstitialAd(adColony_ZoneID, null);
        // The previous interstitial is destroyed before a new one replaces it.
        interstitial.Destroy();
        if (coppa)
        {
            interstitial = new GoogleMobileAds.Api.InterstitialAd(adMobAdUnitID);
            AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
            interstitial.LoadAd(request);
        }
        else
        {
            interstitial = new GoogleMobileAds.Api.InterstitialAd(adMobAdUnitID);
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }
    }

    /// <summary>
    /// Waits ten seconds, then runs LoadAds a single time.
    /// </summary>
    IEnumerator ReloadAds()
    {
        yield return new WaitForSeconds(10);
        LoadAds();
    }

    public void ShowAds(bool offerRemoveAds)
    {
        // Test mode skips both showing an ad and scheduling a reload.
        if (isTest) return;
        if (PlayerPrefs.GetInt("remove-ads") == 1) return;

        // After a Unity Ads show, the next call tries AdColony first and then AdMob. After an
        // AdColony show, it goes to AdMob and falls back to Unity Ads or AdColony only when AdMob
        // is not loaded.
        if (Advertisement.IsReady() && lastShow != "UnityAds" && lastShow != "AdColony")
        {
            lastShow = "UnityAds";
            Advertisement.Show();
        }
        else if (_ad != null && lastShow != "AdColony")
        {
            lastShow = "AdColony";
            AdColony.Ads.ShowAd(_ad);
        }
        else if (interstitial.IsLoaded())
        {
            lastShow = "AdMob";
            interstitial.Show();
        }
        else if (Advertisement.IsReady())
        {
            lastShow = "UnityAds";
            Advertisement.Show();
        }
        else if(_ad != null)
        {
            lastShow = "AdColony";
            AdColony.Ads.ShowAd(_ad);
        }
        // A reload is scheduled even when no network had an ad ready.
        StartCoroutine("ReloadAds");
    }

    /// <summary>
    /// The Force methods ignore isTest and the remove-ads flag and schedule no reload, but they do
    /// update lastShow, which steers the next ShowAds call.
    /// </summary>
    public void ForceAdmob()
    {
        if (interstitial.IsLoaded())
        {
            lastShow = "AdMob";
            interstitial.Show();
        }
        else
            Debug.Log("AdMob not loaded");
    }

    public void ForceAdColony()
    {
        if (_ad != null)
        {
            lastShow = "AdColony";
            AdColony.Ads.ShowAd(_ad);
        }
        else
            Debug.Log("AdColony not loaded");
    }

    public void ForceUnityAds()
    {
        if (Advertisement.IsReady())
        {
            lastShow = "UnityAds";
            Advertisement.Show();
        }
        else
            Debug.Log("Unity Ads not loaded");
    }
}
