/*
 * In-game HUD for the current and best score, a floating +points label, a new-record badge, item
 * tips and two tutorial hints. Awake picks Chinese or English sprites from
 * GlobalData.SystemLanguage and saves the tips' start heights. Init resets the HUD for a round;
 * after a recover it keeps the score and shows tip 6 fading out. UpdateScore adds points and
 * raises the saved best as soon as it is passed. GameOver saves both values, broadcasts
 * UI_Result_Show and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class UI_GamePanel : UI_Base
{
    public Text GameScore;
    public Text HistoryScore;

    public GameObject NewRecord;
    public Text PlusScore;
    [Header("最高分数标题的两种语言显示")]
    public List<Sprite> BestScoreContent;
    public List<Vector3> BestScorePos;
    [Header("当前分数标题的两种语言显示")]
    public List<Sprite> currentScoreContent;

    public Image HistoryScoreTitle;
    public Image currentScoreTitle;

    public Image ItemName;
    public Image ItemDes;
    public List<Sprite> ItemDesContent;
    public List<Sprite> ItemDesExpContent;

    public List<Sprite> ItemDesContent_EN;
    public List<Sprite> ItemDesExpContent_EN;

    /// <summary>
    /// Awake points these at the chosen language's lists, and Init indexes into them.
    /// </summary>
    [HideInInspector]
    public List<Sprite> itemDesContent = new List<Sprite>();
    [HideInInspector]
    public List<Sprite> itemDesExpContent = new List<Sprite>();

    public GameLogic Game;

    public GameObject[] NewGuide;

    public List<Sprite> NewGuideDisplay_CH;
    public List<Sprite> NewGuideDisplay_EN;

    private int score = 0;
    private int best = 0;
    /// <summary>
    /// itemNamePosY and itemDesPosY keep the tips' start heights, so Init can put them back after
    /// other code moves them.
    /// </summary>
    private float itemNamePosY = 0;
    [HideInInspector]
    public float itemDesPosY = 0;
    public float flashInterval = 0.8f;

    private void Awake()
    {
        // Any SystemLanguage other than 0 gets the English sprites.
        if (GlobalData.SystemLanguage == 0)
        {
            itemDesContent = ItemDesContent;
            itemDesExpContent = ItemDesExpContent;
            HistoryScoreTitle.sprite = BestScoreContent[0];
            currentScoreTitle.sprite = currentScoreContent[0];
            NewGuide[0].transform.Find("tip").GetComponent<Image>().sprite = NewGuideDisplay_CH[0];
            NewGuide[1].transform.Find("tip").GetComponent<Image>().sprite = NewGuideDisplay_CH[1];
        }
        else
        {
            itemDesContent = ItemDesContent_EN;
            itemDesExpContent = ItemDesExpContent_EN;
            HistoryScoreTitle.sprite = BestScoreContent[1];
            currentScoreTitle.sprite = currentScoreContent[1];
            NewGuide[0].transform.Find("tip").GetComponent<Image>().sprite = NewGuideDisplay_EN[0];
            NewGuide[1].transform.Find("tip").GetComponent<Image>().sprite = NewGuideDisplay_EN[1];
        }

        HistoryScoreTitle.SetNativeSize();
        currentScoreTitle.SetNativeSize();
        NewGuide[0].transform.Find("tip").GetComponent<Image>().SetNativeSize();
        NewGuide[1].transform.Find("tip").GetComponent<Image>().SetNativeSize();
      

        // These are world-space heights, because transform.position is used both here and in Init.
        itemNamePosY = ItemName.transform.position.y;
        itemDesPosY = ItemDes.transform.position.y;

       
    }

    public override void Init()
    {
        base.Init();
        Show();
        ItemName.color = Color.white;
        ItemDes.color = Color.white;
        ItemName.transform.position = new Vector3(ItemName.transform.position.x, itemNamePosY, ItemName.transform.position.z);
        ItemDes.transform.position = new Vector3(ItemDes.transform.position.x, itemDesPosY, ItemDes.transform.position.z);

        // Recover is a count that UI_InnerAD increases. Any nonzero value means this round
        // continues the last one, so the count is reset to 0 and the score is kept.
        int r = PlayerPrefs.GetInt("Recover", 0);
        if (r != 0)
        {
            PlayerPrefs.SetInt("Recover", 0);
            // Index 6 holds the tip shown after a recover, so each language list needs at least
            // seven entries.
            ItemName.sprite = itemDesContent[6];
            ItemDes.sprite = itemDesExpContent[6];
            ItemName.SetNativeSize();
            ItemName.DOFade(0f, 1.6f);
            ItemDes.SetNativeSize();
            ItemDes.DOFade(0f, 1.6f);
           
        }
        else
        {
            score = 0;
            // The tips are fully transparent, so they stay hidden until something fades them in.
            ItemName.color = new Color(0, 0, 0, 0);
            ItemDes.color = new Color(0, 0, 0, 0);
        }

        // GetInt returns 0 when no best score has been saved yet.
        best = PlayerPrefs.GetInt("History");
        HistoryScore.text = best.ToString();
        GameScore.text = score.ToString();

        NewRecord.SetActive(false);
        PlusScore.gameObject.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void GameStart()
    {
        score = 0;
    }

    public void UpdateGameScore()
    {
    }

    public void GameOver()
    {
        // Score and History are the keys that UI_GameResult reads when it is shown.
        PlayerPrefs.SetInt("Score", this.score);
        PlayerPrefs.SetInt("History", best);
        PlayerPrefs.Save();

        string hisScore = "" + best;
        string score = "" + this.score;
        // The broadcast sends two strings: the current score first, then the best.
        Messenger<string, string>.Broadcast("UI_Result_Show", score, hisScore);
        GlobalData.hasAppearAD = false;

        // Finishing any round ends the tutorial for good.
        if (PlayerPrefs.GetInt("NewPlayerGuide") == 0)
        {
            PlayerPrefs.SetInt("NewPlayerGuide", 1);
            GlobalData.newPlayerGuide = false;
        }

        // The score is reset only after the save and the broadcast have used it.
        this.score = 0;
        Hide();
    }

    public void UpdateScore(int plus, Vector3 pos)
    {
        // Each call restarts the label. For example, plus 2 at a world point shows "+2" there,
        // which drifts up 100 screen units and fades out over one second.
        PlusScore.gameObject.SetActive(true);
        PlusScore.color = Color.white;
        PlusScore.text = "+" + plus;
        PlusScore.transform.position = Camera.main.WorldToScreenPoint(pos);
        PlusScore.transform.DOMoveY(PlusScore.transform.position.y + 100, 1.0f);
        PlusScore.DOFade(0, 1.0f);
        score += plus;
        GameScore.text = score.ToString();
        // The best score is written to History as soon as it is beaten, but PlayerPrefs.Save is
        // called only in GameOver.
        if (best < score)
        {
            best = score;
            HistoryScore.text = best.ToString();
            NewRecord.SetActive(true);
            PlayerPrefs.SetInt("History", best);
        }
    }

    public void UpdateRecordPos(Vector3 pos)
    {
        NewRecord.transform.position = Camera.main.WorldToScreenPoint(pos);
    }

    public void ItemTipFlash()
    {
        // The flash repeats every two intervals: the fade-out takes one interval, and its
        // OnComplete fades back in over the next. An interval of 0.8 gives a 1.6 second cycle.
        InvokeRepeating("ItemTipFlashFade", 0, flashInterval * 2);
    }

    void ItemTipFlashFade()
    {
        ItemName.DOFade(0f, flashInterval).OnComplete(ItemTipFlashDisplay);
    }

    void ItemTipFlashDisplay()
    {
        ItemName.DOFade(1f, flashInterval);
    }

    public void ResetItemTip()
    {
        // Running fades are killed first, so a pending fade-in cannot bring the tip back;
        // CancelInvoke then stops the repeating flash.
        ItemName.DOKill();
        ItemName.DOFade(0f, 0.3f);
        CancelInvoke();
    }

    public void ResetTip()
    {
        CancelInvoke();
        // Both tips vanish at once, with no fade.
        ItemName.color = new Color(0, 0, 0, 0);
        ItemDes.color = new Color(0, 0, 0, 0);
    }
}
