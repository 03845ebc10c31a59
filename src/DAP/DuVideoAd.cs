/*
 * Wraps a Java rewarded video ad. VideoAdBridgeAndroid creates it with the current activity and
 * the pid, and adds a VideoAdListenerProxy. The constructor routes the start, playable, error and
 * end callbacks through Post to the public fields. LoadAd forwards to load, and PlayAdVideo
 * forwards to playAd.
 */
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// Rewarded video: LoadAd asks for one, VideoAdPlayable says it is ready, PlayAdVideo shows it.
    /// </summary>
    public class VideoAd : DuAdBase
    {
        public DAPVideoAdStartCallback VideoAdStart;
        public DAPVideoAdPlayableCallback VideoAdPlayable;
        public DAPVideoAdErrorCallback VideoAdError;
        public DAPVideoAdEndCallback VideoAdEnd;
        private IVideoAdBridge bridge = new VideoAdBridgeAndroid();

        public VideoAd(int pid)
        {
            bridge.Create(pid, this);
            bridge.OnAdStart(() => Post(() => { if (VideoAdStart != null) VideoAdStart(); }));
            bridge.OnAdPlayable(() => Post(() => { if (VideoAdPlayable != null) VideoAdPlayable(); }));
            bridge.OnAdError(errorCode => Post(() => { if (VideoAdError != null) VideoAdError(errorCode); }));
            // The end callback carries two flags: whether the view counted as successful and
            // whether the call to action was clicked. Both are passed on unchanged.
            bridge.OnAdEnd((isSuccessfulView, isCallToActionClicked) => Post(() => { if (VideoAdEnd != null) VideoAdEnd(isSuccessfulView, isCallToActionClicked); }));
        }

        public void LoadAd()
        {
            bridge.Load();
        }

        public void PlayAdVideo()
        {
            bridge.PlayAd();
        }
    }

    internal class VideoAdBridgeAndroid : IVideoAdBridge
    {
        private AndroidJavaObject ad;
        private VideoAdListenerProxy listener = new VideoAdListenerProxy();

        public void Create(int pid, VideoAd videoAd)
        {
            ad = new AndroidJavaObject("com.duapps.ad.video.DuVideoAd", DuAdBase.CurrentActivity(), pid);
            // This ad takes its listener through addListener rather than a setter.
            ad.Call("addListener", listener);
        }

        public void Load() { ad.Call("load"); }
        /// <summary>
        /// playAd is given the activity current at the moment of the call, not the one used in
        /// Create.
        /// </summary>
        public void PlayAd() { ad.Call("playAd", DuAdBase.CurrentActivity()); }
        public void Destroy() { ad.Call("destroy"); }
        public void OnAdEnd(DAPVideoAdEndCallback callback) { listener.end = callback; }
        public void OnAdStart(DAPVideoAdStartCallback callback) { listener.start = callback; }
        public void OnAdError(DAPVideoAdErrorCallback callback) { listener.error = callback; }
        public void OnAdPlayable(DAPVideoAdPlayableCallback callback) { listener.playable = callback; }
    }

    //激励视频回调监听器代理
    internal class VideoAdListenerProxy : AndroidJavaProxy
    {
        internal DAPVideoAdEndCallback end;
        internal DAPVideoAdStartCallback start;
        internal DAPVideoAdErrorCallback error;
        internal DAPVideoAdPlayableCallback playable;

        public VideoAdListenerProxy() : base("com.duapps.ad.video.DuVideoAdListener") { }

        private void onAdStart() { if (start != null) start(); }
        private void onAdPlayable() { if (playable != null) playable(); }
        private void onAdError(int errorCode) { if (error != null) error(errorCode); }

        private void onAdEnd(AndroidJavaObject adResult)
        {
            // Both flags are read from the Java result object before the handler runs. Nothing is
            // read when no handler is set.
            if (end != null) end(adResult.Call<bool>("isSuccessfulView"), adResult.Call<bool>("isCallToActionClicked"));
        }
    }
}
