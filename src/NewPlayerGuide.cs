/*
 * Runs the first-play tutorial. Awake reads the saved NewPlayerGuide flag and either registers
 * this instance and marks the guide active in GlobalData, or switches itself off. While other code
 * has set canOperate, the first key or tap schedules ResponseClick after responseTime.
 * ResponseClick hides both guide hints and makes the player jump, and once
 * GlobalData.PlayerJumpCount reaches 2 it ends the guide.
 */
using UnityEngine;

public class NewPlayerGuide : MonoBehaviour
{
    [Header("点击新手引导响应的延迟时间")]
    public float responseTime = 0.3f;

    public static NewPlayerGuide _instance;

    public bool canOperate = false;

    public GameLogic Game;

    private bool haveClicked;

    public float firstStepTimeRate = 0.55f;

    public void Awake()
    {
        // GetInt returns 0 when the key is missing, so a fresh install counts as a new player.
        if (PlayerPrefs.GetInt("NewPlayerGuide") == 0)
        {
            GlobalData.newPlayerGuide = true;
            _instance = this;
        }
        else
        {
            GlobalData.newPlayerGuide = false;
            enabled = false;
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (!this.canOperate)
        {
            return;
        }

        if (Input.anyKeyDown && !haveClicked)
        {
            // haveClicked blocks further taps until ResponseClick runs and clears it, so one input
            // gives exactly one jump.
            CancelInvoke();
            Invoke("ResponseClick", responseTime);
            haveClicked = true;
        }
    }

    void ResponseClick()
    {
        UI_GamePanel uiGame = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
        uiGame.NewGuide[0].gameObject.SetActive(false);
        uiGame.NewGuide[1].gameObject.SetActive(false);

        Game.Jump();

        // Below two jumps the guide stays active, but it ignores taps until other code sets
        // canOperate again.
        if (GlobalData.PlayerJumpCount < 2)
        {
            canOperate = false;
        }
        else
        {
            GlobalData.newPlayerGuide = false;
            canOperate = false;
            gameObject.SetActive(false);
        }
        haveClicked = false;
    }
}
