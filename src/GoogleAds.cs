/*
 * Wraps the AdMob plugin for match-end interstitials and listens for Google sign-in. Start sets up
 * the ad service and subscribes to its events, showing any error on errorCanvas. LoadInterstitial
 * fetches an ad, and IsShowInterstitial sets a flag that Update checks every frame until the ad is
 * ready and shown. When an ad closes or fails to load, the flag is cleared and the CountdownTimer
 * on the same object shows its restart buttons.
 */
using admob;
using com.google.game;
using System;
using UnityEngine;
using UnityEngine.UI;


public class GoogleAds : MonoBehaviour
{
    [Header("Error UI")]
    public Canvas errorCanvas;
    public Text errorText, errorButtonText;

    string interstitialID = "ca-app-pub-0000000000000000/0000000000";
    string bannerID = "ca-app-pub-0000000000000000/1111111111";

    /// <summary>
    /// Set by IsShowInterstitial and cleared when the ad is shown, closed or fails to load. While
    /// it is set, Update polls readiness every frame.
    /// </summary>
    bool isShowInterstitial;

    private GoogleServce googleService;
    private GoogleGame game;

    void Start()
    {
        try
        {
            errorCanvas.enabled = false;

            googleService = GoogleServce.Instance();
            googleService.googleEventHandler += onGoogleEvent;

            Admob.Instance().initAdmob(bannerID, interstitialID);

            Admob.Instance().interstitialEventHandler += onInterstitialEvent;
        }
        catch (Exception e)
        {
            errorText.text = e.Message;
            errorCanvas.enabled = true;
        }
    }
    void Update()
    {
        if (isShowInterstitial)
        {
            ShowInterstitial();
        }
    }

    public void LoadInterstitial()
    {
        Admob.Instance().loadInterstitial();
    }
    public void IsShowInterstitial()
    {
        isShowInterstitial = true;
    }

    public void ShowInterstitial()
    {
        if (Admob.Instance().isInterstitialReady())
        {
            // Clearing the flag before showing keeps Update from showing the ad again on the next
            // frame.
            isShowInterstitial = false;
            Admob.Instance().showInterstitial();
        }
    }

    public void Finish()
    {
        LoadInterstitial();
    }

    private void onGoogleEvent(string eventName, string data)
    {
        if (eventName == GoogleServiceEvent.onSignInSuccess)
        {
            // The game services instance is fetched only after a successful sign-in.
            game = GoogleGame.Instance();
        }
    }

    private void onInterstitialEvent(string eventName, string msg)
    {
        if (eventName == AdmobEvent.onAdClosed)
        {
            isShowInterstitial = false;
            // Requires a CountdownTimer on this same object.
            GetComponent<CountdownTimer>().ActiveRestartButton(true);
        }
        if (eventName == AdmobEvent.onAdFailedToLoad)
        {
            isShowInterstitial = false;
            GetComponent<CountdownTimer>().ActiveRestartButton(true);
        }

    }

    public void ErrorBack()
    {
        errorCanvas.enabled = false;
    }

    void OnDestroy()
    {
        // The services outlive the scene, so their handlers go with this component.
        if (googleService != null)
            googleService.googleEventHandler -= onGoogleEvent;
        Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
    }
}
