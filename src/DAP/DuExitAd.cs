/*
 * Wraps a Java exit ad. The constructor has ExitAdBridgeAndroid create the Java object with the
 * current activity and the pid, and attach an ExitAdListenerProxy. It then stores handlers in the
 * proxy that pass through Post, so ExitAdReceived and ExitAdExit fire through the AdHandler once
 * one is registered. Load and Show forward to the Java object. Only the received and exit
 * callbacks are set; the proxy's other callbacks stay null.
 */
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// Exit ad: Load asks for one, ExitAdReceived says it arrived, Show shows it and ExitAdExit
    /// reports that the player chose to leave.
    /// </summary>
    public class ExitAd : DuAdBase
    {
        public DAPExitAdBridgeCallback ExitAdReceived;
        public DAPExitAdBridgeCallback ExitAdExit;
        /// <summary>
        /// Field initializers run before the constructor body, so the bridge exists when Create is
        /// called.
        /// </summary>
        private IExitAdBridge bridge = new ExitAdBridgeAndroid();

        public ExitAd(int pid)
        {
            bridge.Create(pid, this);
            // The public field is read when the callback runs, so a handler assigned after
            // construction is still called. A null handler is skipped.
            bridge.OnAdReceived(() => Post(() => { if (ExitAdReceived != null) ExitAdReceived(); }));
            bridge.OnAdExit(() => Post(() => { if (ExitAdExit != null) ExitAdExit(); }));
        }

        public void Load()
        {
            bridge.Load();
        }

        public void Show()
        {
            bridge.Show();
        }
    }

    internal class ExitAdBridgeAndroid : IExitAdBridge
    {
        private AndroidJavaObject ad;
        private ExitAdListenerProxy listener = new ExitAdListenerProxy();

        public void Create(int pid, ExitAd exitAd)
        {
            ad = new AndroidJavaObject("com.duapps.ad.ExitAd", DuAdBase.CurrentActivity(), pid);
            // The listener is handed over before its callback fields are set. This works because
            // each proxy method reads its field only when the Java side calls it.
            ad.Call("setListener", listener);
        }

        public void Show() { ad.Call("show"); }
        public void Fill() { ad.Call("fill"); }
        public void Load() { ad.Call("load"); }
        public void Close() { ad.Call("close"); }
        public void OnAdExit(DAPExitAdBridgeCallback callback) { listener.exit = callback; }
        public void OnAdReceived(DAPExitAdBridgeCallback callback) { listener.received = callback; }
        public void OnAdClicked(DAPExitAdBridgeCallback callback) { listener.clicked = callback; }
        public void OnAdDismissed(DAPExitAdBridgeCallback callback) { listener.dismissed = callback; }
        public void OnAdPresent(DAPExitAdBridgeCallback callback) { listener.present = callback; }
        public void OnAdCanceled(DAPExitAdBridgeCallback callback) { listener.canceled = callback; }
        public void OnAdError(DAPExitAdErrorCallback callback) { listener.error = callback; }
    }

    //退出广告回调监听器代理
    internal class ExitAdListenerProxy : AndroidJavaProxy
    {
        internal DAPExitAdBridgeCallback exit, received, clicked, dismissed, present, canceled;
        internal DAPExitAdErrorCallback error;

        /// <summary>
        /// AndroidJavaProxy dispatches Java calls by method name, so the method names below must
        /// match those of the Java listener interface.
        /// </summary>
        public ExitAdListenerProxy() : base("com.duapps.ad.ExitAdListener") { }

        private void onAdExit() { if (exit != null) exit(); }
        private void onAdReceived() { if (received != null) received(); }
        private void onAdClicked() { if (clicked != null) clicked(); }
        private void onAdDismissed() { if (dismissed != null) dismissed(); }
        private void onAdPresent() { if (present != null) present(); }
        private void onAdCanceled() { if (canceled != null) canceled(); }
        private void onAdError(int errorCode) { if (error != null) error(errorCode); }
    }
}
