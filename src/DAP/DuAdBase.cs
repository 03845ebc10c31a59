using System;
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// Shared by the ads: callbacks go to the main thread through the AdHandler on the registered
    /// object, and run at once before one is registered.
    /// </summary>
    public abstract class DuAdBase
    {
        private AdHandler handler;

        public void RigisterGameObject(GameObject gameObject)
        {
            handler = gameObject.GetComponent<AdHandler>();
            if (handler == null)
            {
                handler = gameObject.AddComponent<AdHandler>();
            }
        }

        internal void Post(Action action)
        {
            if (handler != null)
            {
                handler.executeOnMainThread(action);
            }
            else
            {
                action();
            }
        }

        internal static AndroidJavaObject CurrentActivity()
        {
            AndroidJavaClass jcUp = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            return jcUp.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
}
