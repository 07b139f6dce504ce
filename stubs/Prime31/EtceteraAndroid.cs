// Stand-in for Prime31's Etcetera plugin: toasts and the review prompt are printed.
using System;
using UnityEngine;

namespace Prime31
{
    public class EtceteraAndroid
    {
        public static void showToast(string text, bool useShortDuration)
        {
            Debug.Log("Toast: " + text);
        }

        public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
        {
            Debug.Log("Review: " + title + " - " + message);
        }

        public static void resetAskForReview()
        {
        }
    }

    // Nothing in the game opens a native alert or prompt, so these are never raised.
    public class EtceteraAndroidManager : MonoBehaviour
    {
        public static event Action<string> alertButtonClickedEvent;
        public static event Action alertCancelledEvent;
        public static event Action<string> promptFinishedWithTextEvent;
        public static event Action promptCancelledEvent;
    }
}
