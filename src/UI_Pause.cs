/*
 * Pause panel. Show pauses the game, freezes time and shows the continue button. StartCountDown
 * hides that button and begins a count from 3. Update ticks the count on real time once per second
 * with a sound. At zero it restores timeScale, resumes the game, spawns the next block if
 * isInitical is set, and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Pause : UI_Base
{
    public GameLogic Game;
    public GameObject ContinueButton;
    public Text CountDown;

    int cd = 0;
    bool isResumingGame;
    float resumeGameTimePoint;
    [HideInInspector]
    public bool isInitical = false;
    public float resumeGameDuration = 0.3f;
    float resumeTimer = 0.0f;

    public override void Init()
    {
        base.Init();
    }

    public override void Show()
    {
        base.Show();
        Game.Pause();
        ContinueButton.SetActive(true);
        cd = 3;
        Time.timeScale = 0;
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void StartCountDown()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.CountDown);
        cd = 3;
        // realtimeSinceStartup keeps running while timeScale is 0, unlike Time.time.
        resumeGameTimePoint = Time.realtimeSinceStartup;
        isResumingGame = true;
        ContinueButton.SetActive(false);
        CountDown.text = cd.ToString();
    }

    void InvokeCountDown()
    {
        cd--;
        if (cd <= 0)
        {
            CancelInvoke();
            Hide();
            Game.Continue();
        }
        else
        {
            CountDown.text = cd.ToString();
        }
    }


    void Update()
    {
        // For example, a start at real time 10 shows 3, then 2 at 11 and 1 at 12, and at 13 cd
        // reaches 0 and the game resumes.
        if (isResumingGame && (Time.realtimeSinceStartup - resumeGameTimePoint) >= 1f)
        {
            resumeGameTimePoint = Time.realtimeSinceStartup;
            cd--;
            if (cd <= 0)
            {
                Time.timeScale = 1f;
                isResumingGame = false;
                Game.Continue();
                if (isInitical)
                {
                    Game.SpornNextBlock();
                    // The flag is cleared so the extra spawn happens only once each time it is
                    // set.
                    isInitical = false;
                }
                Hide();
            }
            else
            {
                Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.CountDown);
                CountDown.text = cd.ToString();
            }
        }
    }
}
