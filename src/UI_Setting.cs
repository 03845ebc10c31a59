/*
 * Runs the settings panel for sound effect and music volume. Each slider change or toggle button
 * sets the AudioManager volume and saves it in PlayerPrefs under "Setting_SE" or "Setting_BGM". It
 * then broadcasts the value with its UI_ResultType on "UI_Setting_Result" and refreshes the toggle
 * sprites. Cancel, ranking and more-game buttons broadcast on the separate "UI_Setting_Result1"
 * message. The panel opens on "UI_Setting_Show" and reloads both sliders from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_Setting : MonoBehaviour {
    /// <summary>
    /// Nested enum that hides the top-level UI_ResultType inside this class, so every UI_ResultType
    /// written here means these values.
    /// </summary>
    public enum UI_ResultType
    {
        SE = 0,
        BGM = 1,
        Cancel = 2,
        Ranking = 3,
        MoreGame = 4
    }
    public GameObject UIPanel;
    public Slider SliderBGM;
    public Slider SliderSE;
    /// <summary>
    /// Grey sprite, shown on a toggle whose saved volume is anything but exactly 1; spriteGreen is
    /// shown only at exactly 1.
    /// </summary>
    public Sprite spriteGary;
    public Sprite spriteGreen;
    public Image image_BGM;
    public Image image_SE;
    
    public List<Sprite> List_CN_UI;
    public List<Sprite> List_EN_UI;
    public Image SE;
    public Image Music;
    public Image Rank;
    public Image More;

    private void Awake()
    {
        // Language 0 uses the CN list and 1 the EN list, each needing four sprites in the order
        // SE, music, rank, more; other values leave the scene's sprites.
        if (GlobalData.SystemLanguage == 0)
        {
            SE.sprite = List_CN_UI[0];
            Music.sprite = List_CN_UI[1];
            Rank.sprite = List_CN_UI[2];
            More.sprite = List_CN_UI[3];

        }
        else if (GlobalData.SystemLanguage == 1)
        {
            SE.sprite = List_EN_UI[0];
            Music.sprite = List_EN_UI[1];
            Rank.sprite = List_EN_UI[2];
            More.sprite = List_EN_UI[3];
        }
    }
    public void Show()
    {
        UIPanel.SetActive(true);
        // Both default to 1 when nothing has been saved under the key yet, so the sliders start at
        // full volume.
        SliderBGM.value = PlayerPrefs.GetFloat("Setting_BGM", 1);
        SliderSE.value = PlayerPrefs.GetFloat("Setting_SE", 1);
        SetButtonColor();
    }

    public void Hide()
    {
        UIPanel.SetActive(false);
    }

    void OnEnable()
    {
        CancelInvoke();
        StopAllCoroutines();
        Messenger.AddListener("UI_Setting_Show", Show);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("UI_Setting_Show", Show);
    }

    /// <summary>
    /// Uses the slider passed in rather than SliderSE. It broadcasts first, then applies, saves and
    /// refreshes the sprites.
    /// </summary>
    public void OnSEClicked(Slider active)
    {
        Messenger<UI_ResultType, float>.Broadcast("UI_Setting_Result", UI_ResultType.SE, active.value, MessengerMode.DONT_REQUIRE_LISTENER);
        Singleton<AudioManager>.Instance.VolumeSE = active.value;
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        PlayerPrefs.SetFloat("Setting_SE", active.value);
        PlayerPrefs.Save();

        SetButtonColor();
    }
    /// <summary>
    /// Reads the saved values rather than the sliders, so it must run after PlayerPrefs is written.
    /// Only an exact 1 shows green; a volume of 0.99 shows grey.
    /// </summary>
    private void SetButtonColor()
    {
        float temp = PlayerPrefs.GetFloat("Setting_BGM", 1);
        if (temp == 1)
        {
            image_BGM.sprite = spriteGreen;
        }
        else
        {
            image_BGM.sprite = spriteGary;
        }
        temp = PlayerPrefs.GetFloat("Setting_SE", 1);
        if (temp == 1)
        {
            image_SE.sprite = spriteGreen;
        }
        else
        {
            image_SE.sprite = spriteGary;
        }
    }
    public void OnSEButtonClick()
    {
        // Toggles between mute and full: 0 becomes 1, and any other value, such as 0.4, becomes 0.
        if (Singleton<AudioManager>.Instance.VolumeSE == 0) 
        {
            Singleton<AudioManager>.Instance.VolumeSE = 1;
        }
        else
        {
            Singleton<AudioManager>.Instance.VolumeSE = 0;
        }
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        PlayerPrefs.SetFloat("Setting_SE", Singleton<AudioManager>.Instance.VolumeSE);
        PlayerPrefs.Save();

        Messenger<UI_ResultType, float>.Broadcast("UI_Setting_Result", UI_ResultType.SE, Singleton<AudioManager>.Instance.VolumeSE, MessengerMode.DONT_REQUIRE_LISTENER);
        // Moves the slider to the new volume so the slider and toggle agree.
        SliderSE.value = Singleton<AudioManager>.Instance.VolumeSE;
        SetButtonColor();
    }
    public void OnBGMClicked(Slider active)
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        Messenger<UI_ResultType, float>.Broadcast("UI_Setting_Result", UI_ResultType.BGM, active.value, MessengerMode.DONT_REQUIRE_LISTENER);
        Singleton<AudioManager>.Instance.VolumeBGM = active.value;
        PlayerPrefs.SetFloat("Setting_BGM", active.value);
        PlayerPrefs.Save();
        SetButtonColor();
    }

    public void OnBGMButtonClick()
    {
        // Same mute-or-full toggle as OnSEButtonClick, applied to music volume.
        if (Singleton<AudioManager>.Instance.VolumeBGM == 0) 
        {
            Singleton<AudioManager>.Instance.VolumeBGM = 1;
        }
        else
        {
            Singleton<AudioManager>.Instance.VolumeBGM = 0;
        }
        
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        Messenger<UI_ResultType, float>.Broadcast("UI_Setting_Result", UI_ResultType.BGM, Singleton<AudioManager>.Instance.VolumeBGM, MessengerMode.DONT_REQUIRE_LISTENER);
        PlayerPrefs.SetFloat("Setting_BGM", Singleton<AudioManager>.Instance.VolumeBGM);
        PlayerPrefs.Save();
        SliderBGM.value = Singleton<AudioManager>.Instance.VolumeBGM;
        SetButtonColor();
    }

    public void OnCancelClicked()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        // Broadcasts before hiding the panel; the ranking and more-game buttons leave the panel
        // open.
        Messenger<UI_ResultType>.Broadcast("UI_Setting_Result1", UI_ResultType.Cancel, MessengerMode.DONT_REQUIRE_LISTENER);
        Hide();
    }

    public void OnRankingCliced()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        Messenger<UI_ResultType>.Broadcast("UI_Setting_Result1", UI_ResultType.Ranking, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    public void OnMoreGameClicked()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        Messenger<UI_ResultType>.Broadcast("UI_Setting_Result1", UI_ResultType.MoreGame, MessengerMode.DONT_REQUIRE_LISTENER);
    }
}
