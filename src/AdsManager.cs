/*
 * Sets up and drives the app's ads: Start trims the config JSON, initializes the SDK, requests a
 * notification ad and starts three coroutines that create the interstitial, video and exit ad
 * objects after short delays and attach their callbacks. Ready callbacks set the isLoad flags, and
 * the Play methods show an ad when its flag is set or request a load otherwise. Update counts down
 * one timer per ad and requests another load whenever a timer expires while that ad is not ready.
 * Pressing Escape shows the exit ad, and a watched video broadcasts "UI_ADS_Watch".
 */
using UnityEngine;
using System.Collections;
using DAP;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Created by the init coroutines after their delays, and null until then.
    /// </summary>
    private InterstitialAd interstitialAd;
    private VideoAd videoAd;
    private ExitAd exitAd;
    public string cp_configJson;
    /// <summary>
    /// Set true by each ad's ready callback, and Update retries loading only while the matching
    /// flag is false.
    /// </summary>
    public bool isLoadVideo;
    public bool isLoadIntersitial;
    public bool isLoadExit;
    /// <summary>
    /// Countdowns in seconds to the next load retry, reduced by Time.deltaTime each frame and reset
    /// to defaultTimes after a retry or a show.
    /// </summary>
    private float loadAdsTimes = 10f;
    private float loadVideoAdsTimes = 10f;
    private float loadExitTimes = 2f;
    private float defaultTimes = 15f;
    /// <summary>
    /// Placement ids passed to the ad constructors and to LoadNotification.
    /// </summary>
    private static int EXIT_PID = 158271;
    private static int NOTIFICATION_PID = 155456;
    private static int INTERSTITIAL_PID = 158272;
    private static int VIDEO_PID = 158273;

    public void PlayIntersitialAds()
    {
        Debug.Log("PlayIntersitialAds");
        if (isLoadIntersitial)
        {
            Debug.Log("PlayIntersitialAds true");
            interstitialAd.ShowAd();
            // Clearing the flag lets Update request the next interstitial once loadAdsTimes runs
            // out again, 15 seconds after this show.
            isLoadIntersitial = false;
            loadAdsTimes = defaultTimes;
        }
        else
        {
            // When no ad is ready, request one now, and the receive callback sets the flag for a
            // later call.
            interstitialAd.LoadAd();
        }
    }

    public void PlayVideoAds()
    {
        Debug.Log("PlayVideoAds");
        if (isLoadVideo)
        {
            Debug.Log("PlayVideoAds true");
            videoAd.PlayAdVideo();
            isLoadVideo = false;
            loadVideoAdsTimes = defaultTimes;
        }
        else
        {
            videoAd.LoadAd();
        }
    }

    public void PlayExitAds()
    {
        Debug.Log("PlayExitAds");
        if (isLoadExit)
        {
            Debug.Log("PlayExitAds true");
            exitAd.Show();
            loadExitTimes = defaultTimes;
        }
        else
        {
            exitAd.Load();
        }
    }

    private IEnumerator InitVideoAds()
    {
        yield return new WaitForSeconds(3);
        videoAd = new VideoAd(VIDEO_PID);
        videoAd.RigisterGameObject(this.gameObject);
        videoAd.VideoAdEnd = delegate (bool isSuccessfulView, bool isCallToActionClicked)
        {
            Debug.Log("isSuccessfulView : " + isSuccessfulView + ", isCallToActionClicked : " + isCallToActionClicked);
            // Either a completed view or a call-to-action click counts as watched, and the
            // broadcast does not require any listener.
            if (isSuccessfulView || isCallToActionClicked)
            {
                Messenger<bool>.Broadcast("UI_ADS_Watch", true, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        };

        videoAd.VideoAdError = delegate (int errorCode)
        {
            Debug.Log("errorCode : " + errorCode);
        };

        videoAd.VideoAdPlayable = delegate ()
        {
            isLoadVideo = true;
            Debug.Log("VideoAdPlayable");
        };

        videoAd.VideoAdStart = delegate ()
        {
            Debug.Log("VideoAdStart");
        };
    }

    private IEnumerator InitAds()
    {
        yield return new WaitForSeconds(3);
        interstitialAd = new InterstitialAd(INTERSTITIAL_PID);
        interstitialAd.RigisterGameObject(this.gameObject);
        interstitialAd.InterstitialAdReceive = delegate ()
        {
            Debug.Log("InterstitialAdReceive");
            isLoadIntersitial = true;
        };

        interstitialAd.InterstitialAdPresent = delegate ()
        {
            Debug.Log("InterstitialAdPresent");
        };

        interstitialAd.InterstitialAdClicked = delegate ()
        {
            Debug.Log("InterstitialAdClicked");
        };

        interstitialAd.InterstitialAdDismissed = delegate ()
        {
            Debug.Log("InterstitialAdDismissed");
        };

        interstitialAd.InterstitialAdError = delegate (int errorCode)
        {
            Debug.Log("InterstitialAdError : " + errorCode);
        };
    }

    //Android 退出广告
    private IEnumerator InitExitAds()
    {
        yield return new WaitForSeconds(1);
        Debug.Log("InitExitAds");
        exitAd = new ExitAd(EXIT_PID);
        exitAd.RigisterGameObject(this.gameObject);
        exitAd.ExitAdReceived = delegate ()
        {
            Debug.Log("ExitAdReceived");
            isLoadExit = true;
        };
        exitAd.ExitAdExit = delegate ()
        {
            Debug.Log("ExitAdExit");
            // The exit ad's exit callback ends the application.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
            Application.Quit();
        };
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("Start");
        // Tabs and surrounding whitespace are stripped before the config is passed to the SDK
        // init.
        cp_configJson = cp_configJson.Replace("\t", string.Empty).Trim();
        DuVideoAdSDKForUnity.Init(cp_configJson);
        NotificationAd.Callback = delegate (bool isSuccessfulView, bool isCallToActionClicked)
        {
            Debug.Log("Notification isSuccessfulView : " + isSuccessfulView + ", isCallToActionClicked : " + isCallToActionClicked);
        };
        DuAdNetworkBridge.Instance.LoadNotification(NOTIFICATION_PID);
        // All three coroutines start in the same frame, but the exit ad object appears after 1
        // second and the other two after 3 seconds.
        StartCoroutine(InitAds());
        StartCoroutine(InitVideoAds());
        StartCoroutine(InitExitAds());
    }

    // Update is called once per frame
    void Update()
    {
        // 检测用户是否按退出键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("GetKeyDown Escape");
            // The check is needed because exitAd exists only after its init coroutine has run.
            if (exitAd != null)
            {
                exitAd.Show();
            }
        }

        loadAdsTimes -= Time.deltaTime;
        loadVideoAdsTimes -= Time.deltaTime;
        loadExitTimes -= Time.deltaTime;

        // For example, loadAdsTimes starts at 10, so without a received interstitial the first
        // retry comes about 10 seconds after start and then every 15 seconds until the flag is
        // set.
        if (loadAdsTimes <= 0 && !isLoadIntersitial)
        {
            interstitialAd.LoadAd();
            loadAdsTimes = defaultTimes;
        }

        if (loadVideoAdsTimes <= 0 && !isLoadVideo)
        {
            videoAd.LoadAd();
            loadVideoAdsTimes = defaultTimes;
        }
        if (loadExitTimes <= 0 && !isLoadExit)
        {
            exitAd.Load();
            loadExitTimes = defaultTimes;
        }
    }
}
