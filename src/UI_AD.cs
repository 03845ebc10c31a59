/*
 * Reward-ad popup for an item. While enabled, it listens on the Messenger for UI_AD_Show, which
 * fills and opens the panel in the current language. It also listens for UI_ADS_Watch, which on a
 * true result switches to the after-got art and locks the ad button. The buttons broadcast
 * UI_AD_Result: Watched only comes from the continue button after a watched ad, and every other
 * exit sends Cancel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class UI_AD : MonoBehaviour {

    public GameObject UIPanel;

    public Button ADButton;
    public Button GoOnButton;

    public Text MiddleShowText;
    /// <summary>
    /// This flag is set only by a successful UI_ADS_Watch and decides whether the continue button
    /// reports Watched or Cancel.
    /// </summary>
    private bool isWatchedAd = false;
    string afteradtext;

    public Image ItemTitle;
    public Image ItemName;
    public Image ItemDesc;

    [Header("UI界面")]
    public List<Sprite> List_CN_UI;
    public List<Sprite> List_EN_UI;
    [Header("自定义内容界面")]
    public List<Sprite> List_CN_Names;
    public List<Sprite> List_CN_Content;
    public List<Sprite> List_EN_Names;
    public List<Sprite> List_EN_Content;

    [Header("-----")]    
    public Sprite CN_BeforeGot;
    public Sprite CN_AfterGot;
    public Sprite EN_BeforeGot;
    public Sprite EN_AfterGot;
    public Sprite spriteGreen;
    public Sprite spriteGary;

    public AdsManager adsManager;
    /// <summary>
    /// itemid indexes the name and content lists of the active language, so both lists need an
    /// entry for every id. SystemLanguage 0 uses the CN lists and 1 the EN lists; any other value
    /// leaves the earlier sprites in place.
    /// </summary>
    public void Show(int itemid)
    {
        UIPanel.SetActive(true);

        // The ad button is re-enabled and turned green here, because a watched ad leaves it grey
        // and disabled.
        ADButton.interactable = true;
        ADButton.GetComponent<Image>().sprite = spriteGreen;
        if (GlobalData.SystemLanguage == 0)
        {
            ItemTitle.sprite = CN_BeforeGot;
            ItemName.sprite = this.List_CN_Names[itemid];
            ItemDesc.sprite = this.List_CN_Content[itemid];
            // In the UI lists, index 0 is the continue label before an ad, index 1 is that label
            // after an ad, and index 2 is the ad button label.
            GoOnButton.transform.Find("Image_Text").GetComponent<Image>().sprite = List_CN_UI[0];
            ADButton.transform.Find("Image_Text").GetComponent<Image>().sprite = List_CN_UI[2];

           
        }    
        else if (GlobalData.SystemLanguage == 1)
        {
            ItemTitle.sprite = EN_BeforeGot;
            ItemName.sprite = this.List_EN_Names[itemid];
            ItemDesc.sprite = this.List_EN_Content[itemid];
            GoOnButton.transform.Find("Image_Text").GetComponent<Image>().sprite = List_EN_UI[0];
            ADButton.transform.Find("Image_Text").GetComponent<Image>().sprite = List_EN_UI[2];
        }

        ItemTitle.gameObject.SetActive(true);
        // SetNativeSize gives each image the pixel size of its new sprite.
        ItemTitle.SetNativeSize();
        ItemName.SetNativeSize();
        ItemDesc.SetNativeSize();
    }

    public void Hide()
    {
        UIPanel.SetActive(false);
    }

    void OnEnable()
    {
        // Pending invokes, coroutines and the watched flag are cleared so a re-enabled component
        // starts fresh. OnDisable removes both listeners, so a disabled component ignores these
        // messages.
        CancelInvoke();
        StopAllCoroutines();
        isWatchedAd = false;
        Messenger<int>.AddListener("UI_AD_Show", Show);
        Messenger<bool>.AddListener("UI_ADS_Watch", AdsWatch);
    }

    void OnDisable()
    {
        Messenger<int>.RemoveListener("UI_AD_Show", Show);
        Messenger<bool>.RemoveListener("UI_ADS_Watch", AdsWatch);
    }

    private void AdsWatch(bool isWatch)
    {
        // A false result leaves the panel as it is, so the player can try the ad again.
        if (isWatch)
        {
            ChangeUIAfterWatchAd();
        }
    }
    public void OnClickGiveupButton()
    {
        // DONT_REQUIRE_LISTENER lets the broadcast go out even when nothing listens for
        // UI_AD_Result.
        Messenger<UI_AdResultType>.Broadcast("UI_AD_Result", UI_AdResultType.Cancel, MessengerMode.DONT_REQUIRE_LISTENER);
        Hide();
    }

    public void OnClickADButton()
    {
        // The reward art appears only when a UI_ADS_Watch message with true arrives, not on this
        // click.
        adsManager.PlayVideoAds();
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
    }

    void ChangeUIAfterWatchAd()
    {
        // The middle text takes whatever afteradtext holds at this point.
        MiddleShowText.text = afteradtext;

        isWatchedAd = true;
        if (GlobalData.SystemLanguage == 0)
        {
            ItemTitle.sprite = CN_AfterGot;
            GoOnButton.transform.Find("Image_Text").GetComponent<Image>().sprite = List_CN_UI[1];
        }
        else
        if (GlobalData.SystemLanguage == 1)
        {
            ItemTitle.sprite = EN_AfterGot;
            GoOnButton.transform.Find("Image_Text").GetComponent<Image>().sprite = List_EN_UI[1];
        }


        ItemTitle.SetNativeSize();
        // The title stays shown with the after-got art; the ad button is greyed and disabled so
        // the reward cannot be claimed twice.
        ItemTitle.gameObject.SetActive(true);
        // The ad button is greyed and disabled so the reward cannot be claimed twice.
        ADButton.interactable = false;
        ADButton.GetComponent<Image>().sprite = spriteGary;
    }

    public void OnClickGoOnButton()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        if (isWatchedAd)
        {
            // The flag is cleared before broadcasting, so the reward is reported only once.
            isWatchedAd = !isWatchedAd;
            Messenger<UI_AdResultType>.Broadcast("UI_AD_Result", UI_AdResultType.Watched, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else
        {
            Messenger<UI_AdResultType>.Broadcast("UI_AD_Result", UI_AdResultType.Cancel, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        Hide();
    }

    public void OnClickExitGame()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        // Exiting reports Cancel, just like giving up.
        Messenger<UI_AdResultType>.Broadcast("UI_AD_Result", UI_AdResultType.Cancel, MessengerMode.DONT_REQUIRE_LISTENER);
        Hide();
    }

}
