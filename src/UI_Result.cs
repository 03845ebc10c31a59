/*
 * Drives the score result panel. On Awake it localizes three images. While enabled, it listens for
 * "UI_Result_Show" to fill in both scores and open the panel. Its buttons send UI_ResultType
 * values on "UI_Result_Result". Opening the panel also plays an interstitial ad when the
 * AdsManager reports one as loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Outcome codes sent with "UI_Result_Result"; UI_Setting declares its own nested enum with the
/// same name.
/// </summary>
public enum UI_ResultType
{
    Restart = 0,
    Share_Success = 1,
    Share_Failed = 2,
    MainMenu = 3
}
public class UI_Result : MonoBehaviour
{

    public GameObject UIPanel;


    public Text CurScore;
    public Text BestScore;
    public List<Sprite> List_CN_UI;
    public List<Sprite> List_EN_UI;


    public Image thisResult;
    public Image history;
    public Image Share;
    public AdsManager adsManager;

    private void Awake()
    {
        // Language 0 picks the CN list and 1 the EN list, while any other value keeps the scene's
        // sprites. Each list needs at least three sprites, in the order result, history, share.
        if (GlobalData.SystemLanguage == 0)
        {
            thisResult.sprite = List_CN_UI[0];
            history.sprite = List_CN_UI[1];
            Share.sprite = List_CN_UI[2];

        }
        else if (GlobalData.SystemLanguage == 1)
        {
            thisResult.sprite = List_EN_UI[0];
            history.sprite = List_EN_UI[1];
            Share.sprite = List_EN_UI[2];
        }
    }




    public void Show(string curscore, string bestscore)
    {
        UIPanel.SetActive(true);
        CurScore.text = curscore;
        BestScore.text = bestscore;


        //评估插屏调优
        if (adsManager.isLoadIntersitial)
        {
            adsManager.PlayIntersitialAds();
        }
    }

    public void Hide()
    {
        UIPanel.SetActive(false);
    }

    void OnEnable()
    {
        CancelInvoke();
        StopAllCoroutines();
        Messenger<string, string>.AddListener("UI_Result_Show", Show);
    }

    void OnDisable()
    {
        // Pairs with OnEnable so Show is not called while this component is disabled and is never
        // registered twice.
        Messenger<string, string>.RemoveListener("UI_Result_Show", Show);
    }
    public void OnRestartClicked()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        Messenger<UI_ResultType>.Broadcast("UI_Result_Result", UI_ResultType.Restart, MessengerMode.DONT_REQUIRE_LISTENER);
        UIPanel.SetActive(false);
    }
    public void OnShareCliced()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        // Always reports success here; ShareResult treats any message other than "true" as a
        // failed share.
        ShareResult("true");
    }

    public void ShareResult(string message)
    {
        if (message == "true")
        {
            Messenger<UI_ResultType>.Broadcast("UI_Result_Result", UI_ResultType.Share_Success, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            Messenger<UI_ResultType>.Broadcast("UI_Result_Result", UI_ResultType.Share_Failed, MessengerMode.DONT_REQUIRE_LISTENER);
        }

    }
    public void OnBackToMainMenu()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        Messenger<UI_ResultType>.Broadcast("UI_Result_Result", UI_ResultType.MainMenu, MessengerMode.DONT_REQUIRE_LISTENER);
        UIPanel.SetActive(false);

    }
}
