/*
 * NotificationAd.Callback is a static slot for the result. LoadNotification asks the Java
 * notification manager to load for the given sid, with the application context and a new listener
 * proxy on each call.
 */
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// The notification ad's result reaches Callback through NotificationAdBridgeListenerProxy.
    /// </summary>
    public static class NotificationAd
    {
        public static NotificationCallback Callback;
    }

    internal class DuAdNetworkBridgeAndroid : DuAdNetworkBridge
    {
        //加载半屏入口消息
        public override void LoadNotification(int sid)
        {
            AndroidJavaObject ctx = DuAdBase.CurrentActivity().Call<AndroidJavaObject>("getApplicationContext");
            AndroidJavaClass jcNm = new AndroidJavaClass("com.dianxinos.outerads.ad.notification.NotificationAdManager");
            jcNm.CallStatic("load", ctx, sid, new NotificationAdBridgeListenerProxy());
        }
    }
}
