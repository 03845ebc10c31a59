using UnityEngine;
using System;

namespace DAP {
    /// <summary>
    /// Init sends the config to the Java SDK on Android only; Dispose releases nothing.
    /// </summary>
    public sealed class DuVideoAdSDKForUnity : IDisposable
    {
        //Init the video ad SDK
        public static void Init(string configJson)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                DuVideoAdSDKBridge.Instance.create(configJson);
            }
        }

        ~DuVideoAdSDKForUnity() {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose already ran, so the finalizer is suppressed and does not call Dispose(false)
            // again.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool iAmBeingCalledFromDisposeAndNotFinalize)
        {
        }
    }

    internal interface IDuVideoAdSDKBridge
    {
        //Init the sdk with config
        void create(string configJson);
    }

    internal class DuVideoAdSDKBridge : IDuVideoAdSDKBridge
    {
        public static readonly IDuVideoAdSDKBridge Instance = createInstance();
        private static IDuVideoAdSDKBridge createInstance() {
            // Same platform rule as Init: only Android gets the Java bridge.
            if (Application.platform == RuntimePlatform.Android)
            {
                return new DuVideoSDKBridgeAndroid();
            }

            return new DuVideoAdSDKBridge();
        }
        /// <summary>
        /// No-op off Android, where no Java runtime is available.
        /// </summary>
        public virtual void create(string configJson){}
    }

    internal class DuVideoSDKBridgeAndroid : DuVideoAdSDKBridge
    {
        public override void create(string configJson)
        {
            AndroidJavaClass jcUp = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject unity = jcUp.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject ctx = unity.Call<AndroidJavaObject>("getApplicationContext");
            AndroidJavaClass jcSy = new AndroidJavaClass("com.duapps.ad.video.DuVideoAdSDK");
            // The Java init receives the application context and the config string, in that order.
            jcSy.CallStatic("init", new object[] { ctx, configJson });
        }
    }
}
