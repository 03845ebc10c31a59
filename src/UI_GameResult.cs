/*
 * Result screen. Show puts the saved best and current score into its labels and marks the tutorial
 * as finished. Restart asks GameLogic to reset and hides the panel, and quit reloads the Main
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_GameResult : UI_Base
{
    public GameLogic game;
    public Text Best;
    public Text Score;
    public override void Init()
    {
        base.Init();
    }

    public override void Show()
    {
        base.Show();
        // Both values default to 0 when the keys have not been saved yet.
        Best.text = "最好成绩:" + PlayerPrefs.GetInt("History", 0);
        Score.text = "本次成绩:" + PlayerPrefs.GetInt("Score", 0);

        if (PlayerPrefs.GetInt("NewPlayerGuide") == 0)
        {
            GlobalData.newPlayerGuide = false;
            // This repeats the flag UI_GamePanel.GameOver sets, so the tutorial ends however the
            // result screen is reached.
            PlayerPrefs.SetInt("NewPlayerGuide", 1);
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnRestartClicked()
    {
        game.ResetGame();
        Hide();
    }

    public void OnShareClicked()
    {

    }

    public void OnQuiteClicked()
    {
        SceneManager.LoadScene("Main");
    }
}
