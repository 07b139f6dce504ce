// Stand-in for Prime31's AdMob plugin: plain; a requested ad is ready at once and "showing" it prints a line.
using System;
using UnityEngine;

namespace Prime31
{
    public class AdMobAndroid
    {
        static bool interstitialReady;
        static bool rewardBasedAdReady;

        public static void requestInterstitial(string interstitialUnitId)
        {
            // The ad counts as loaded at once, and the received event fires during this call, not
            // later. A listener must therefore subscribe before the request. The AdMob plugin
            // answers only after a network load.
            interstitialReady = true;
            AdMobAndroidManager.RaiseInterstitialReceivedAd();
        }

        public static bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public static void displayInterstitial()
        {
            if (!interstitialReady)
                return;
            interstitialReady = false;
            Debug.Log("Interstitial shown");
            // Presenting and dismissing fire back to back within the same call. The real plugin
            // dismisses only when the user closes the ad.
            AdMobAndroidManager.RaiseInterstitialPresentingScreen();
            AdMobAndroidManager.RaiseInterstitialDismissingScreen();
        }

        public static void requestRewardBasedAd(string adUnitId)
        {
            rewardBasedAdReady = true;
            AdMobAndroidManager.RaiseRewardBasedAdReceived();
        }

        public static bool isRewardBasedAdReady()
        {
            return rewardBasedAdReady;
        }

        public static void showRewardBasedAd()
        {
            if (!rewardBasedAdReady)
                return;
            rewardBasedAdReady = false;
            Debug.Log("Rewarded ad shown");
            // The reward here is always "coins", 1, whatever the ad unit is set to give.
            AdMobAndroidManager.RaiseRewardBasedAdRewardedUser("coins", 1);
        }

        // Called by EngineLoop.Reset: no ad loaded, no listeners.
        internal static void ResetState()
        {
            interstitialReady = false;
            rewardBasedAdReady = false;
            AdMobAndroidManager.ClearEvents();
        }
    }

    public class AdMobAndroidManager : MonoBehaviour
    {
        public static event Action interstitialReceivedAdEvent;
        public static event Action<string> interstitialFailedToReceiveAdEvent;
        public static event Action interstitialPresentingScreenEvent;
        public static event Action interstitialDismissingScreenEvent;
        public static event Action interstitialLeavingApplicationEvent;
        public static event Action rewardBasedAdReceivedEvent;
        public static event Action<string> rewardBasedAdFailedEvent;
        public static event Action<string, float> rewardBasedAdRewardedUserEvent;

        internal static void RaiseInterstitialReceivedAd() { interstitialReceivedAdEvent?.Invoke(); }
        internal static void RaiseInterstitialPresentingScreen() { interstitialPresentingScreenEvent?.Invoke(); }
        internal static void RaiseInterstitialDismissingScreen() { interstitialDismissingScreenEvent?.Invoke(); }
        internal static void RaiseRewardBasedAdReceived() { rewardBasedAdReceivedEvent?.Invoke(); }
        internal static void RaiseRewardBasedAdRewardedUser(string type, float amount) { rewardBasedAdRewardedUserEvent?.Invoke(type, amount); }

        internal static void ClearEvents()
        {
            interstitialReceivedAdEvent = null;
            interstitialFailedToReceiveAdEvent = null;
            interstitialPresentingScreenEvent = null;
            interstitialDismissingScreenEvent = null;
            interstitialLeavingApplicationEvent = null;
            rewardBasedAdReceivedEvent = null;
            rewardBasedAdFailedEvent = null;
            rewardBasedAdRewardedUserEvent = null;
        }
    }
}
