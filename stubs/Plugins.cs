// Stand-ins for the plug-ins that the game uses and that can't be had here: Standard Assets'
// cross-platform input (a working replacement: virtual axes and buttons by name), the SuperBlur camera
// blur and the UI particle system (renderers, plain components), and the AdMob and Google sign-in
// services (no ad can be had and sign-in never succeeds).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0f;
        public static void SetAxisPositive(string name) => axes[name] = 1f;
        public static void SetAxisNegative(string name) => axes[name] = -1f;
        public static void SetAxisZero(string name) => axes[name] = 0f;
        public static void SetButtonDown(string name) => buttons[name] = true;
        public static void SetButtonUp(string name) => buttons[name] = false;
    }

    public class MobileControlRig : MonoBehaviour
    {
    }
}

namespace SuperBlur
{
    public class SuperBlurFast : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class UIParticleSystem : MonoBehaviour
    {
        public float EmissionsPerSecond;

        public void Play() { }
    }
}

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public static class AdmobEvent
    {
        public const string onAdFailedToLoad = "onAdFailedToLoad";
        public const string onAdClosed = "onAdClosed";
    }

    /// <summary>
    /// No ad network can be reached: every interstitial fails to load and none is ever ready.
    /// </summary>
    public class Admob
    {
        static Admob instance;

        /// <summary>
        /// Set by a test to make initAdmob fail with this message, as a device without the ad SDK does.
        /// </summary>
        public static string initError;

        public AdmobEventHandler interstitialEventHandler;

        public static Admob Instance() => instance ??= new Admob();

        internal static void Reset()
        {
            instance = null;
            initError = null;
        }

        public void initAdmob(string bannerID, string fullID)
        {
            if (initError != null)
                throw new InvalidOperationException(initError);
        }

        public void loadInterstitial() => interstitialEventHandler?.Invoke(AdmobEvent.onAdFailedToLoad, "no ad network");
        public bool isInterstitialReady() => false;
        public void showInterstitial() { }
    }
}

namespace com.google.game
{
    public delegate void GoogleEventHandler(string eventName, string data);

    public static class GoogleServiceEvent
    {
        public const string onSignInSuccess = "onSignInSuccess";
    }

    /// <summary>
    /// Sign-in never succeeds here, so no event is ever raised.
    /// </summary>
    public class GoogleServce
    {
        public event GoogleEventHandler googleEventHandler;

        public static GoogleServce Instance() => new GoogleServce();
    }

    public class GoogleGame
    {
        public static GoogleGame Instance() => new GoogleGame();
    }
}
