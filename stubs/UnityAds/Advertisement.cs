// Stand-in for the Unity Ads service (UnityEngine.Advertisements): plain, an ad is ready and finishes at once.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string appId)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                // The callback gets Finished at once. The real service calls it only after the ad
                // closes, and it may pass Skipped or Failed.
                showOptions.resultCallback(ShowResult.Finished);
            }
        }

        internal static void ResetState()
        {
            initialized = false;
        }
    }
}
