/*
 * Loads and shows interstitial ads through the Google Mobile Ads SDK, and spaces them out with a
 * timestamp and a round counter stored in PlayerPrefs. Start initializes the SDK.
 * RequestInterstitial must load an ad before ShowInterstitialAd can display it. The loading flag
 * blocks a second request until a show attempt gets past the time check.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;


public class AdManager : MonoBehaviour
{
    private InterstitialAd interstitial;
    private bool loading;
    /// <summary>
    /// Gap in minutes that applies together with the round count. It starts at half a minute and is
    /// redrawn after each ad is shown.
    /// </summary>
    private float minutesToAdd = 30f / 60f;


    // Start is called before the first frame update
    void Start()
    {
        string appID = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
        MobileAds.Initialize(appID);
    }

    public void RequestInterstitial()
    {
        if (loading)
        {
            return;
        }
        loading = true;

        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void ShowInterstitialAd()
    {
        Debug.Log("Called Interstitial");
        // With no stored time the default is a day ago, so the first call passes the time check.
        DateTime lastAdDisplayTime = DateTime.Parse(PlayerPrefs.GetString("LastAdDisplayTime", DateTime.Now.AddDays(-1.0).ToString()));

        // Skips the ad if the last one was under five minutes ago, or under minutesToAdd minutes
        // ago with more than three rounds counted.
        if ((lastAdDisplayTime.AddMinutes(minutesToAdd) > DateTime.Now && PlayerPrefs.GetInt("RoundsSinceLastAD",0) > 3) || lastAdDisplayTime.AddMinutes(5) > DateTime.Now)
        {
            Debug.Log("Too soon" + lastAdDisplayTime);
            return;
        }

        if (interstitial.IsLoaded())
        {
            interstitial.Show();

            PlayerPrefs.SetString("LastAdDisplayTime", DateTime.Now.ToString());
            PlayerPrefs.SetInt("RoundsSinceLastAD", 0);
            minutesToAdd = UnityEngine.Random.Range(30f / 60f, 3f);
        }

        // Also reached when no ad was loaded, so a later RequestInterstitial can start a fresh
        // request.
        loading = false;
    }
}
