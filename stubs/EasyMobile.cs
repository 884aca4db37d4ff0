// Stand-in for the Easy Mobile asset: its runtime initialisation, ads (ready once initialised; an
// interstitial prints `ad interstitial`, a rewarded ad prints `ad rewarded` and is watched to the
// end) and native alerts (printed, answered by the host's `alert N`).
using System;
using UnityEngine;

namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;
        public static bool IsInitialized() { return initialized; }
        public static void Init() { initialized = true; }

        internal static void Reset()
        {
            initialized = false;
            Advertising.RewardedAdCompleted = null;
            NativeUI.open = null;
        }
    }

    public enum RewardedAdNetwork { None }

    public class AdLocation { }

    public class AdPlacement : AdLocation
    {
        public static readonly AdPlacement Default = new AdPlacement();
    }

    public static class Advertising
    {
        public static Action<RewardedAdNetwork, AdPlacement> RewardedAdCompleted;

        public static bool IsInterstitialAdReady() { return RuntimeManager.IsInitialized(); }
        public static bool IsRewardedAdReady() { return RuntimeManager.IsInitialized(); }
        public static void ShowInterstitialAd() { Engine.Print("ad interstitial"); }

        public static void ShowRewardedAd()
        {
            Engine.Print("ad rewarded");
            if (RewardedAdCompleted != null) RewardedAdCompleted(RewardedAdNetwork.None, AdPlacement.Default);
        }
    }

    public static class NativeUI
    {
        internal static AlertPopup open;

        public class AlertPopup
        {
            public event Action<int> OnComplete;
            internal void Answer(int button) { if (OnComplete != null) OnComplete(button); }
        }

        public static AlertPopup ShowTwoButtonAlert(string title, string message, string button1, string button2)
        {
            Engine.Print("alert " + title + ": " + message + " [0] " + button1 + " [1] " + button2);
            return open = new AlertPopup();
        }

        public static AlertPopup Alert(string title, string message)
        {
            Engine.Print("alert " + title + ": " + message + " [0] OK");
            return open = new AlertPopup();
        }

        /// The host presses button N of the open alert.
        public static void Press(int button)
        {
            AlertPopup popup = open;
            open = null;
            if (popup != null) Engine.Safe(() => popup.Answer(button));
        }
    }
}
