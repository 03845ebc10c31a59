/*
 * Picks a notification-ad bridge for the current platform, and passes the view and click results
 * from the Java notification callback on to NotificationAd.Callback.
 */
using UnityEngine;

namespace DAP {
    internal interface IDuAdNetworkBridge
    {
        //加载半屏入口消息
        void LoadNotification(int sid);
    }

    internal class DuAdNetworkBridge : IDuAdNetworkBridge
    {
        /// <summary>
        /// Set once when the class is first used; callers reach the bridge only through this field.
        /// </summary>
        public static readonly IDuAdNetworkBridge Instance = createInstance();
        private static IDuAdNetworkBridge createInstance() {
            // Only Android gets the Java bridge; elsewhere LoadNotification does nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
                return new DuAdNetworkBridgeAndroid();
            }

            return new DuAdNetworkBridge();
        }

        //加载半屏入口消息
        public virtual void LoadNotification(int sid) { }
    }

    //半屏入口交互回调监听器代理
    internal class NotificationAdBridgeListenerProxy : AndroidJavaProxy
    {
        /// <summary>
        /// The string names the Java interface this proxy implements; Java calls to its result
        /// method are routed by name to the private method below.
        /// </summary>
        public NotificationAdBridgeListenerProxy() : base("com.dianxinos.outerads.ad.notification.INotificationCallback"){}

        //广告展示结果回调方法，入口广告专用
        private void result(AndroidJavaObject adResult) {
            bool isSuccessfulView = adResult.Call<bool>("isSuccessfulView");
            bool isCallToActionClicked = adResult.Call<bool>("isCallToActionClicked");
            // The callback is optional; with none set, both results are read and dropped.
            if (NotificationAd.Callback != null)
            {
                NotificationAd.Callback(isSuccessfulView, isCallToActionClicked);
            }
        }
    }
}
