// Stand-in for the Java ad SDK that the DAP bridges reach through AndroidJavaObject; an ad service
// is not rebuilt: ads load at once once the SDK is started, and callbacks go to the bridge's
// AndroidJavaProxy by method name.
using UnityEngine;

namespace com.duapps.ad.video
{
    public class DuVideoAdSDK
    {
        internal static string config;

        public static void init(object context, string configJson)
        {
            config = configJson;
            Debug.Log("[DuAdSDK] init " + configJson);
        }

        /// <summary>Error code an ad reports when asked to load before init.</summary>
        internal const int NotInitialized = 1001;
        internal const int NoFill = 1002;
    }

    public class AdResult
    {
        private readonly bool view, click;

        public AdResult(bool view, bool click)
        {
            this.view = view;
            this.click = click;
        }

        public bool isSuccessfulView() { return view; }
        public bool isCallToActionClicked() { return click; }
    }

    /// <summary>Shared by the ad kinds: a listener, a loaded flag, and load that needs init.</summary>
    public abstract class LoadableAd
    {
        protected AndroidJavaProxy listener;
        protected bool loaded;

        protected abstract string ReadyCallback { get; }
        protected abstract string ErrorCallback { get; }

        public void load()
        {
            if (DuVideoAdSDK.config == null)
            {
                listener.Invoke(ErrorCallback, new object[] { DuVideoAdSDK.NotInitialized });
                return;
            }
            loaded = true;
            listener.Invoke(ReadyCallback, new object[0]);
        }

        /// <summary>Runs a shown ad's callbacks if one is loaded, else reports no fill.</summary>
        protected void Present(params string[] callbacks)
        {
            if (!loaded)
            {
                listener.Invoke(ErrorCallback, new object[] { DuVideoAdSDK.NoFill });
                return;
            }
            loaded = false;
            foreach (string callback in callbacks) listener.Invoke(callback, new object[0]);
        }

        public void fill() { }
        public void destroy() { loaded = false; }
    }

    public class DuVideoAd : LoadableAd
    {
        public DuVideoAd(object context, int pid) { }

        protected override string ReadyCallback { get { return "onAdPlayable"; } }
        protected override string ErrorCallback { get { return "onAdError"; } }

        public void addListener(AndroidJavaProxy proxy) { listener = proxy; }

        public void playAd(object context)
        {
            bool wasLoaded = loaded;
            Present("onAdStart");
            if (wasLoaded) listener.Invoke("onAdEnd", new object[] { new AdResult(true, false) });
        }
    }
}

namespace com.duapps.ad
{
    using com.duapps.ad.video;

    public class InterstitialAd : LoadableAd
    {
        public InterstitialAd(object context, int pid) { }

        protected override string ReadyCallback { get { return "onAdReceive"; } }
        protected override string ErrorCallback { get { return "onAdFail"; } }

        public void setInterstitialListener(AndroidJavaProxy proxy) { listener = proxy; }
        public void show() { Present("onAdPresent", "onAdDismissed"); }
    }

    public class ExitAd : LoadableAd
    {
        public ExitAd(object context, int pid) { }

        protected override string ReadyCallback { get { return "onAdReceived"; } }
        protected override string ErrorCallback { get { return "onAdError"; } }

        public void setListener(AndroidJavaProxy proxy) { listener = proxy; }
        public void show() { Present("onAdPresent", "onAdExit"); }
        public void close() { }
    }
}

namespace com.dianxinos.outerads.ad.notification
{
    using com.duapps.ad.video;

    public class NotificationAdManager
    {
        public static void load(object context, int sid, AndroidJavaProxy callback)
        {
            callback.Invoke("result", new object[] { new AdResult(DuVideoAdSDK.config != null, false) });
        }
    }
}
