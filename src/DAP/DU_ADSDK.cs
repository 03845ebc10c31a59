/*
 * Declares the delegate signatures for rewarded video, exit and interstitial ad events, and the
 * internal bridge interfaces an ad wrapper talks to. Each bridge is created with a pid and its
 * owning VideoAd, ExitAd or InterstitialAd. It exposes lifecycle calls such as Load, Show or
 * PlayAd, and takes event handlers through its On methods.
 */
using UnityEngine;

namespace DAP
{
    //激励视频回调
    public delegate void DAPVideoAdStartCallback();
    public delegate void DAPVideoAdPlayableCallback();
    public delegate void DAPVideoAdErrorCallback(int errorCode);
    /// <summary>
    /// Carries two flags at the end of playback: whether the view counted as successful and whether
    /// the call to action was clicked.
    /// </summary>
    public delegate void DAPVideoAdEndCallback(bool isSuccessfulView, bool isCallToActionClicked);
  
    //退出广告回调
    public delegate void DAPExitAdBridgeCallback();
    public delegate void DAPExitAdErrorCallback(int errorCode);

    //插屏广告回调
    public delegate void DAPInterstitialAdBridgeCallback();
    public delegate void DAPInterstitialAdErrorCallback(int errorCode);
    /// <summary>
    /// Has the same two-flag shape as the video end callback but is declared apart from the three
    /// grouped ad kinds.
    /// </summary>
    public delegate void NotificationCallback(bool isSuccessfulView, bool isCallToActionClicked);


    /// <summary>
    /// Rewarded video bridge: PlayAd plays the ad, and the four On methods register handlers for
    /// start, playable, error and end.
    /// </summary>
    internal interface IVideoAdBridge
    {
        void Create(int pid, VideoAd videoAd);
        void Load();
        void PlayAd();
        void Destroy();
        void OnAdEnd(DAPVideoAdEndCallback callback);
        void OnAdStart(DAPVideoAdStartCallback callback);
        void OnAdError(DAPVideoAdErrorCallback callback);
        void OnAdPlayable(DAPVideoAdPlayableCallback callback);

    }

    /// <summary>
    /// Exit ad bridge: its error handler takes an int code, while every other event uses the
    /// parameterless callback.
    /// </summary>
    internal interface IExitAdBridge
    {
        void Create(int pid, ExitAd exitAd);
        void Show();
        void Fill();
        void Load();
        void Close();
        void OnAdExit(DAPExitAdBridgeCallback callback);
        void OnAdReceived(DAPExitAdBridgeCallback callback);
        void OnAdClicked(DAPExitAdBridgeCallback callback);
        void OnAdDismissed(DAPExitAdBridgeCallback callback);
        void OnAdPresent(DAPExitAdBridgeCallback callback);
        void OnAdCanceled(DAPExitAdBridgeCallback callback);
        void OnAdError(DAPExitAdErrorCallback callback);
    }

    /// <summary>
    /// Interstitial bridge, shaped like the exit bridge but with Destroy in place of Close and with
    /// no exit or cancel events.
    /// </summary>
    internal interface IInterstitialAdBridge
    {
        void Create(int pid, InterstitialAd interstitialAd);
        void Fill();
        void Load();
        void Show();
        void Destroy();
        void OnAdDismissed(DAPInterstitialAdBridgeCallback callback);
        void OnAdReceive(DAPInterstitialAdBridgeCallback callback);
        void OnAdPresent(DAPInterstitialAdBridgeCallback callback);
        void OnAdClicked(DAPInterstitialAdBridgeCallback callback);
        void OnAdError (DAPInterstitialAdErrorCallback callback);
    }
}
