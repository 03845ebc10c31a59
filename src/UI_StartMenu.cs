/*
 * Start menu panel built on UI_Base. It shows itself on Init and hides the game panel on Start.
 * Its start button activates the GameLogic object and hides the menu, and its setting button opens
 * the settings panel by message.
 */
using UnityEngine;

public class UI_StartMenu : UI_Base {

    [HideInInspector]
    public bool backFromGame;

    private UI_GamePanel gamePanel;
    public override void Init()
    {
        Show();
    }
     void Start()
    {
        gamePanel = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
        gamePanel.Hide();
    }
    /// <summary>
    /// 点击开始游戏按钮后处理游戏逻辑。
    /// </summary>
    public void OnStartClicked()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
       
        // The game object is activated on every start, but ResetGame runs only when backFromGame
        // is set.
        GameLogic._instance.gameObject.SetActive(true);
        if (backFromGame == true)
        {  
             //处理点击继续游戏逻辑
            GameLogic._instance.ResetGame();
        }
        Hide();
    }
    public void OnSettingClicked()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
        Messenger.Broadcast("UI_Setting_Show");
    }
    public void OnRankingClicked()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.ButtonClick);
    }
    void Update()
    {
    }
}
