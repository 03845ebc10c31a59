/*
 * Offer to continue a round. Confirming adds one to the saved Recover count, which
 * UI_GamePanel.Init reads, then resets the game. Cancelling ends the round through the game
 * panel's GameOver.
 */
using UnityEngine;

public class UI_InnerAD : UI_Base
{
   
    public GameLogic Game;
    public override void Init()
    {
        base.Init();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnSureClicked()
    {
        // GetInt defaults to 0 when Recover is unset, so the first recover saves 1.
        int recoverTime = PlayerPrefs.GetInt("Recover",0);
        PlayerPrefs.SetInt("Recover", recoverTime+1);
        Game.ResetGame();
        Hide();
    }

    public void OnCancelClicked()
    {
        UI_GamePanel panel = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
        panel.GameOver();
        Hide();
    }
}
