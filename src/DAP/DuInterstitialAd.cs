/*
 * Wraps a Java interstitial ad. InterstitialAdBridgeAndroid creates it with the current activity
 * and the pid, and sets an InterstitialAdListenerProxy as its interstitial listener. The
 * constructor then routes all five proxy callbacks (receive, present, clicked, dismissed and
 * error) through Post to the matching public fields. LoadAd and ShowAd forward to the Java
 * object's load and show.
 */
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// Interstitial: LoadAd asks for one, InterstitialAdReceive says it arrived, ShowAd shows it.
    /// </summary>
    public class InterstitialAd : DuAdBase
    {
        public DAPInterstitialAdBridgeCallback InterstitialAdReceive;
        public DAPInterstitialAdBridgeCallback InterstitialAdPresent;
        public DAPInterstitialAdBridgeCallback InterstitialAdClicked;
        public DAPInterstitialAdBridgeCallback InterstitialAdDismissed;
        public DAPInterstitialAdErrorCallback InterstitialAdError;
        private IInterstitialAdBridge bridge = new InterstitialAdBridgeAndroid();

        public InterstitialAd(int pid)
        {
            bridge.Create(pid, this);
            // Each handler checks its public field only when it runs, so the fields can be set at
            // any time after construction. Handlers left null are skipped.
            bridge.OnAdReceive(() => Post(() => { if (InterstitialAdReceive != null) InterstitialAdReceive(); }));
            bridge.OnAdPresent(() => Post(() => { if (InterstitialAdPresent != null) InterstitialAdPresent(); }));
            bridge.OnAdClicked(() => Post(() => { if (InterstitialAdClicked != null) InterstitialAdClicked(); }));
            bridge.OnAdDismissed(() => Post(() => { if (InterstitialAdDismissed != null) InterstitialAdDismissed(); }));
            // The error code is captured by the lambda and handed to InterstitialAdError when Post
            // runs it.
            bridge.OnAdError(errorCode => Post(() => { if (InterstitialAdError != null) InterstitialAdError(errorCode); }));
        }

        public void LoadAd()
        {
            bridge.Load();
        }

        public void ShowAd()
        {
            bridge.Show();
        }
    }

    internal class InterstitialAdBridgeAndroid : IInterstitialAdBridge
    {
        private AndroidJavaObject ad;
        private InterstitialAdListenerProxy listener = new InterstitialAdListenerProxy();

        public void Create(int pid, InterstitialAd interstitialAd)
        {
            ad = new AndroidJavaObject("com.duapps.ad.InterstitialAd", DuAdBase.CurrentActivity(), pid);
            // The listener is registered through setInterstitialListener. The proxy's fields are
            // filled afterwards and read only when Java calls back.
            ad.Call("setInterstitialListener", listener);
        }

        public void Fill() { ad.Call("fill"); }
        public void Load() { ad.Call("load"); }
        public void Show() { ad.Call("show"); }
        public void Destroy() { ad.Call("destroy"); }
        public void OnAdDismissed(DAPInterstitialAdBridgeCallback callback) { listener.dismissed = callback; }
        public void OnAdReceive(DAPInterstitialAdBridgeCallback callback) { listener.receive = callback; }
        public void OnAdPresent(DAPInterstitialAdBridgeCallback callback) { listener.present = callback; }
        public void OnAdClicked(DAPInterstitialAdBridgeCallback callback) { listener.clicked = callback; }
        public void OnAdError(DAPInterstitialAdErrorCallback callback) { listener.error = callback; }
    }

    //插屏广告回调监听器代理
    internal class InterstitialAdListenerProxy : AndroidJavaProxy
    {
        internal DAPInterstitialAdBridgeCallback dismissed, receive, present, clicked;
        internal DAPInterstitialAdErrorCallback error;

        /// <summary>
        /// The proxy implements the Java interface named in the base call, and Java invokes its
        /// methods by name.
        /// </summary>
        public InterstitialAdListenerProxy() : base("com.duapps.ad.AbsInterstitialListener") { }

        private void onAdDismissed() { if (dismissed != null) dismissed(); }
        private void onAdReceive() { if (receive != null) receive(); }
        private void onAdPresent() { if (present != null) present(); }
        private void onAdClicked() { if (clicked != null) clicked(); }
        /// <summary>
        /// The Java failure callback is named onAdFail; it is mapped here to the error field and
        /// passes its code along.
        /// </summary>
        private void onAdFail(int errorCode) { if (error != null) error(errorCode); }
    }
}
