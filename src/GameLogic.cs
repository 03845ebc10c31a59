/*
 * Runs one round of a platform-jumping game in which platforms rise one at a time and the player
 * jumps forward onto the rising one. SpornNextBlock starts a DOTween rise on Blocks[curBlock], and
 * a key press during that rise calls Jump, which freezes the platform and launches the player with
 * a physics impulse. PlatformBlock detects the landing, plays its bounce and delay, then calls
 * OnPlayerJumpEnd, which moves curBlock around the Blocks ring and calls SpornNextBlock again.
 * InitGame must run before ResetGame because it records the start positions that ResetGame
 * restores. The ad and result screens reach this class through Messenger events registered in
 * Awake.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using System.Collections;

public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// gameGS holds one of these values; Jump accepts input only in GS_BlockMove, and
    /// StonesFallEffect keeps looping until GS_GameOver.
    /// </summary>
    public enum GameState
    {
        /// <summary>
        /// 方块移动
        /// </summary>
        GS_BlockMove,
        /// <summary>
        /// 人物移动
        /// </summary>
        GS_PlayerMove,
        /// <summary>
        /// 游戏结束
        /// </summary>
        GS_GameOver,
        /// <summary>
        /// 石头下落
        /// </summary>
        GS_StoneFall,
        /// <summary>
        /// 弹簧弹起
        /// </summary>
        GS_SpringUp,
        /// <summary>
        /// 游戏开始动画
        /// </summary>
        GS_StartAni,
    }

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static GameLogic _instance;
    public Camera GameCamera;
    public GameObject Player;
    public GameObject Platform;
    public GameObject DeadLine;
    /// <summary>
    /// Used as a ring, and every index wraps with % Blocks.Length. Each entry needs a PlatformBlock
    /// component, and BlockBeginPos and platMats are indexed in the same order.
    /// </summary>
    public Transform[] Blocks;
    public GameObject Items;
    public GameStar StarBlock;
    public GameItem ItemBlock;

    public Animator PlayerAnime;

    /// <summary>
    /// 平台的宽度
    /// </summary>
    public float PlatformWidth = 2f;
    /// <summary>
    /// 当前的平台索引
    /// </summary>
    [HideInInspector]
    public int curBlock;
    /// <summary>
    /// 即将跳动的平台索引
    /// </summary>
    [HideInInspector]
    public int prevNextBlock;
    /// <summary>
    /// 相机位置的偏移
    /// </summary>
    public Vector3 CameraPos = new Vector3(-2f, 0, -10f);
    /// <summary>
    /// 角色跳跃力的大小
    /// </summary>
    public float JumpPower = 2000f;
    /// <summary>
    /// 角色的初始位置
    /// </summary>
    [HideInInspector]
    public Vector3 PlayerBeginPos = new Vector3();
    /// <summary>
    /// 死亡线的初始位置
    /// </summary>
    [HideInInspector]
    public Vector3 DeadLineBeginPos = new Vector3();
    /// <summary>
    /// 平台的初始位置列表
    /// </summary>
    public List<Vector3> BlockBeginPos = new List<Vector3>();
    /// <summary>
    /// 相机的初始位置
    /// </summary>
    [HideInInspector]
    public Vector3 CameraBeginPos = new Vector3();

    /// <summary>
    /// The rise tween of the current platform, created in SpornNextBlock. Jump kills it, GameOver
    /// pauses it, and the guide steps pause it so it can be resumed.
    /// </summary>
    private DG.Tweening.Tweener curTweener;
    private DG.Tweening.Tweener itemTweener;
    /// <summary>
    /// 游戏状态
    /// </summary>
    public GameState gameGS;
    /// <summary>
    /// 游戏暂停状态
    /// </summary>
    private bool gamePause;
    /// <summary>
    /// 游戏界面
    /// </summary>
    private UI_GamePanel gamePanel;
    /// <summary>
    /// 平台反弹效果中
    /// </summary>
    public bool platformBrounce;
    /// <summary>
    /// 石头
    /// </summary>
    public GameObject stone;
    /// <summary>
    /// 石头下落的高度
    /// </summary>
    public float stoneHight = 4.8f;
    /// <summary>
    /// 石头与平台的距离
    /// </summary>
    public float stoneDistance = 2.0f;
    /// <summary>
    /// 石头下落的持续时间
    /// </summary>
    public float fallDurationTime = 1f;
    /// <summary>
    /// 弹簧
    /// </summary>
    public SpringItem springItem;
    /// <summary>
    /// 弹簧到平台的距离
    /// </summary>
    public float springToPlatDistance = 2f;
    /// <summary>
    /// 角色下落时往下拉的力度
    /// </summary>
    public float gravity = 20f;
    /// <summary>
    /// 平台移动到的高度
    /// </summary>
    public float platMoveEndY = 7f;
    /// <summary>
    /// 新纪录显示的高度
    /// </summary>
    public float newRecordPosY = 2f;
    /// <summary>
    /// 不同的高度差播放不同的落地动画
    /// </summary>
    [Header("不同的高度差播放不同的落地动画")]
    public float jumpAnimHeightDistance = 3f;
    /// <summary>
    /// 两种落地动画对应的延迟时间
    /// </summary>
    [Header("两种落地动画对应的延迟时间")]
    public float[] landTimes;
    /// <summary>
    /// 落地特效
    /// </summary>
    public GameObject landEffect;
    /// <summary>
    /// 死亡特效的y轴距离
    /// </summary>
    [Header("死亡特效的y轴距离")]
    public float deathEffectDistance = 2f;
    /// <summary>
    /// 死亡特效
    /// </summary>
    public GameObject deathEffect;
    /// <summary>
    /// 每种道具出现的几率
    /// </summary>
    [Header("每种道具出现的几率")]
    public List<float> itemDisplayRate = new List<float>();
    /// <summary>
    /// 天空石头飞溅特效
    /// </summary>
    public GameObject stoneExploseEffect;
    /// <summary>
    /// 天空石头落地特效
    /// </summary>
    public GameObject stoneFallEffect;
    /// <summary>
    /// 天空石头特效下落的时间间隔
    /// </summary>
    [Header("天空石头特效下落的时间间隔")]
    public List<float> stoneFallEffectIntervals = new List<float>();
    /// <summary>
    /// 平台的几种不同材质
    /// </summary>
    [Header("平台的几种不同材质")]
    public Texture[] platMats;

    /// <summary>
    /// 是否正在播放游戏开始动画
    /// </summary>
    private bool isPlayingStartAni;
    /// <summary>
    /// 是否自动跳跃
    /// </summary>
    public bool autoMove;

    /// <summary>
    /// Backgrounding freezes all tweens through Pause; regaining focus opens the pause UI in
    /// OnApplicationFocus instead of resuming directly.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Pause();
        }
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus && gameGS != GameState.GS_GameOver)
        {
            UI_Manager.OpenUI("UI_Pause");
        }
    }

    private void OnDestroy()
    {
        Messenger<UI_AdResultType>.RemoveListener("UI_AD_Result", UI_AdCallBack);
        Messenger<UI_ResultType>.RemoveListener("UI_Result_Result", UI_ResultCallBack);
    }

    /// <summary>
    /// Listeners are added once here, for the object's whole life, and removed in OnDestroy.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        Messenger<UI_AdResultType>.AddListener("UI_AD_Result", UI_AdCallBack);
        Messenger<UI_ResultType>.AddListener("UI_Result_Result", UI_ResultCallBack);
        // The object starts inactive, so Start (and with it InitGame) and Update are deferred
        // until something activates it.
        gameObject.SetActive(false);
    }

    void Start()
    {
        InitGame();
    }

    void Update()
    {
        // The camera follows the player on X only and keeps its own Y and Z. For example, player x
        // 5 with CameraPos.x -2 puts the camera at x 3.
        if (!isPlayingStartAni && gamePanel != null)
        {
            gamePanel.UpdateRecordPos(Player.transform.position + new Vector3(0f, newRecordPosY, 0f));
            GameCamera.transform.position = new Vector3(Player.transform.position.x + CameraPos.x, GameCamera.transform.position.y, GameCamera.transform.position.z);
        }
        // startJump is armed in PlayerJump. Once the body starts falling, a single extra downward
        // force of size gravity is added and the flag is cleared, so this happens once per jump.
        // The intro jump in StartAni_1 does not arm it.
        if (Player.GetComponent<Rigidbody>().velocity.y < 0 && startJump)
        {
            Player.GetComponent<Rigidbody>().AddForce(Vector3.down * gravity);
            startJump = false;
        }
        // While the guide runs, key presses do not call Jump here, though AutoMove can still call
        // it.
        if (GlobalData.newPlayerGuide) return;
        if (Input.anyKeyDown)
        {
            Jump();
        }
    }

    /// <summary>
    /// 角色起跳
    /// </summary>
    public void Jump()
    {
        // Pause sets gamePause, so presses are ignored until Continue clears it.
        if (!gamePause)
        {
            // The current platform's Moving flag is set in SpornNextBlock and cleared on landing
            // or in GameOver. Because gameGS switches to GS_PlayerMove right away, further presses
            // during the flight are ignored.
            if (gameGS == GameState.GS_BlockMove && Blocks[curBlock].GetComponent<PlatformBlock>().Moving)
            {
                // This count sets the star score, the item spacing in InitBlock and which guide
                // step SpornNextBlock schedules.
                GlobalData.PlayerJumpCount += 1;
                gameGS = GameState.GS_PlayerMove;
                Time.timeScale = 0;
                // Killing the rise leaves the platform at whatever height it has reached, and the
                // player lands at that height.
                curTweener.Kill();
                itemTweener.Kill();
                Time.timeScale = 1f;
                PlayerJump();
            }
        }
    }

    /// <summary>
    /// 初始化游戏
    /// </summary>
    public void InitGame()
    {
        // The CSV tables load only once, when ItemInfos is still empty.
        if (GlobalData.ItemInfos.Count == 0)
        {
            GlobalData.OpenCSVFile();
        }
        // The start positions are captured once here. BlockBeginPos is filled in Blocks order, so
        // BlockBeginPos[i] belongs to Blocks[i].
        PlayerBeginPos = Player.transform.position;
        DeadLineBeginPos = DeadLine.transform.position;
        CameraBeginPos = GameCamera.transform.position;
        for (int i = 0; i < Blocks.Length; i++)
        {
            BlockBeginPos.Add(Blocks[i].position);
        }
        gamePanel = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");

        ResetGame();
    }

    /// <summary>
    /// 重置游戏
    /// </summary>
    public void ResetGame()
    {
        // 播放游戏背景音乐
        Singleton<AudioManager>.Instance.PlayBGM(AudioManager.SoundName.BGM_Test);

        // 重置循环场景
        SceneLooper._instance.ResetGame();
        // Every running tween is stopped before positions are reset, so no earlier rise or bounce
        // can move objects afterwards.
        DOTween.KillAll();

        // 重置数据
        curBlock = 0;
        // When "Recover" is non-zero, ResetData keeps the jump count, so a revived run continues
        // its scoring and item spacing.
        GlobalData.ResetData();
        // The starting platform shows neither an item nor a star until InitBlock decides which one
        // it gets.
        Blocks[curBlock].GetComponent<PlatformBlock>().ItemBlock.gameObject.SetActive(false);
        Blocks[curBlock].GetComponent<PlatformBlock>().StarBlock.gameObject.SetActive(false);
        landEffect.SetActive(false);
        stoneExploseEffect.SetActive(false);
        deathEffect.SetActive(false);
        stoneFallEffect.SetActive(false);

        // "Recover" is non-zero after a watched ad, and UI_AdCallBack raises it. That revive path
        // skips the intro and goes straight to the countdown. A fresh run plays the intro instead.
        if (PlayerPrefs.GetInt("Recover", 0) == 0)
        {
            StartStage._instance.haveJump = false;
            // 平台位置初始化
            for (int i = 0; i < Blocks.Length; i++)
            {
                Blocks[i].position = BlockBeginPos[i];
            }

            gameGS = GameState.GS_StartAni;
            isPlayingStartAni = true;
            // 主角位置初始化
            Player.GetComponent<Rigidbody>().AddForce(0, -3000f, 0);
            Player.transform.position = new Vector3(PlayerBeginPos.x, PlayerBeginPos.y, PlayerBeginPos.z);
            // The player is placed one PlatformWidth behind and one unit above the start point, so
            // the forward move of PlatformWidth in StartAni_1 brings it back to the start x.
            Player.transform.localPosition = new Vector3(Player.transform.localPosition.x - PlatformWidth, Player.transform.localPosition.y + 1,
                Player.transform.localPosition.z);
            // 相机的位置初始化
            GameCamera.transform.position = new Vector3(CameraBeginPos.x, CameraBeginPos.y, CameraBeginPos.z);
            // 当前平台的位置初始化
            Blocks[curBlock].position = new Vector3(Blocks[curBlock].position.x, 9, Blocks[curBlock].position.z);
            // The dead line stays hidden for the whole intro and reappears in Ani_2End.
            DeadLine.SetActive(false);
            // The intro continues when StartAni_2 is called; it lowers the raised platform, and
            // Ani_2End then ends the intro.
            StartAni_1();
        }
        else
        {
            isPlayingStartAni = false;
            // 主角位置初始化
            Player.transform.position = PlayerBeginPos;

            // 平台位置初始化
            for (int i = 0; i < Blocks.Length; i++)
            {
                Blocks[i].position = BlockBeginPos[i];
            }
            ResetGameStart();
        }
    }

    /// <summary>
    /// 重置游戏开始阶段的必要数据
    /// </summary>
    private void ResetGameStart()
    {
        // 死亡线的位置初始化
        DeadLine.transform.position = DeadLineBeginPos;
        UI_Pause ui = UI_Manager.GetUI<UI_Pause>("UI_Pause");
        // 显示UI
        ui.Show();
        ui.isInitical = true;
        // 开始倒数
        ui.StartCountDown();
        // 初始化游戏界面
        gamePanel.Init();
        PlayerAnime.Play("Sst");
        // Item effects left over from the previous run are dropped before play resumes.
        GlobalData.EffectItems.Clear();
        // The coroutine runs until gameGS becomes GS_GameOver.
        StartCoroutine(StonesFallEffect());
    }

    /// <summary>
    /// 天空石头下落的特效
    /// </summary>
    /// <returns></returns>
    private IEnumerator StonesFallEffect()
    {
        while (gameGS != GameState.GS_GameOver)
        {
            // The list needs at least two entries, used as the minimum and maximum wait in
            // seconds. For example, entries 2 and 5 give a random wait between 2 and 5 seconds.
            float waitTime = UnityEngine.Random.Range(stoneFallEffectIntervals[0], stoneFallEffectIntervals[1]);
            yield return new WaitForSeconds(waitTime);
            // Turning the effect off and then on makes it start again, even if it was still
            // active.
            stoneFallEffect.SetActive(false);
            stoneFallEffect.SetActive(true);
        }
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void Continue()
    {
        DOTween.PlayAll();
        gamePause = false;
    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    public void Pause()
    {
        // Only tweens and player input stop here; Rigidbody physics and Time.timeScale are not
        // touched.
        DOTween.PauseAll();
        gamePause = true;
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        gameGS = GameState.GS_GameOver;
        curTweener.Pause();
        DOTween.KillAll();
        // Clearing Moving stops PlatformBlock from treating a late collision as a landing.
        Blocks[curBlock].GetComponent<PlatformBlock>().Moving = false;
    }

    /// <summary>
    /// 产生下一个平台
    /// </summary>
    public void SpornNextBlock()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.Plat);

        // Returning to GS_BlockMove is what lets Jump accept input again.
        gameGS = GameState.GS_BlockMove;
        // InitBlock must run before the rise starts, so the star or item is already on the
        // platform while it moves.
        InitBlock();

        Blocks[curBlock].GetComponent<PlatformBlock>().Moving = true;
        // The target height is absolute, so the rise always takes BlockMoveTime and its speed
        // depends on where the platform starts.
        curTweener = Blocks[curBlock].DOMoveY(platMoveEndY, GlobalData.BlockMoveTime);
        if (GlobalData.newPlayerGuide)
        {
            // riseSpeed is the platform's speed and t the time until it reaches the death line;
            // e.g. rising from 1 to 7 in 1s gives 6 per second, and a line at 4 gives t = 0.5s.
            float riseSpeed = (platMoveEndY - Blocks[curBlock].position.y) / GlobalData.BlockMoveTime;
            float t = (DeadLine.transform.position.y - Blocks[curBlock].position.y) / riseSpeed;
            switch (GlobalData.PlayerJumpCount)
            {
                case 0:
                    // The first guide step fires at a fixed fraction of the rise time.
                    Invoke("FirstGuideStep", GlobalData.BlockMoveTime * NewPlayerGuide._instance.firstStepTimeRate);
                    break;
                case 1:
                    // The second guide step fires at 95% of the time the platform needs to reach
                    // the dead line.
                    Invoke("SecondGuideStep", t * 0.95f);
                    break;
                default:
                    break;
            }
        }
        if (autoMove)
        {
            float riseSpeed = (platMoveEndY - Blocks[curBlock].position.y) / GlobalData.BlockMoveTime;
            float t = (DeadLine.transform.position.y - Blocks[curBlock].position.y) / riseSpeed;
            // The automatic jump fires just before the platform reaches the dead line. For
            // example, t = 0.5s schedules it at 0.4925s.
            Invoke("AutoMove", t * 0.985f);
        }
    }

    private void AutoMove()
    {
        Jump();
    }

    /// <summary>
    /// 初始化方块
    /// </summary>
    private void InitBlock()
    {
        // PlayerJumpCount + 1 is the number of the platform about to be jumped to, so every
        // ItemAppear-th platform gets an item and all others get a star. With ItemAppear 6, a
        // count of 5 gives (5+1) % 6 = 0, so that platform gets an item.
        if ((GlobalData.PlayerJumpCount + 1) % GlobalData.ItemAppear == 0)
        {
            Blocks[curBlock].GetComponent<PlatformBlock>().ItemBlock.gameObject.SetActive(true);

            // The roll 0..9999 is split into ranges that follow one another without gaps. With
            // rates 20,20,20,20,10 the ranges are: 0–2000 gives 0, 2001–4001 gives 1, 4002–6002
            // gives 2, 6003–8003 gives 3, 8004–9004 gives 4, and anything above gives 5.
            int rand = UnityEngine.Random.Range(0, 10000);
            int index = 0;
            if (rand >= 0 && rand <= GenerateItemRate(0, 0))
            {
                index = 0;
            }
            else if (rand >= GenerateItemRate(0, 1) && rand <= GenerateItemRate(1, 1))
            {
                index = 1;
            }
            else if (rand >= GenerateItemRate(1, 2) && rand <= GenerateItemRate(2, 2))
            {
                index = 2;
            }
            else if (rand >= GenerateItemRate(2, 3) && rand <= GenerateItemRate(3, 3))
            {
                index = 3;
            }
            else if (rand >= GenerateItemRate(3, 4) && rand <= GenerateItemRate(4, 4))
            {
                index = 4;
            }
            else
            {
                index = 5;
            }

            // From the second jump on, index 5 is rerolled to 0..4 when the previous platform sits
            // lower than halfway down from the player's start height toward the first platform's
            // start height.
            if (index == 5 && GlobalData.PlayerJumpCount >= 1)
            {
                int curIndex = 0;
                // This finds the previous ring index without going negative. For example, with 4
                // blocks and curBlock 0, curIndex is 4 and (4-1) % 4 gives 3.
                if (curBlock == 0)
                {
                    curIndex = Blocks.Length;
                }
                else
                {
                    curIndex = curBlock;
                }

                float height = PlayerBeginPos.y - BlockBeginPos[0].y;
                if (Blocks[(curIndex - 1) % Blocks.Length].position.y < PlayerBeginPos.y - height / 2)
                {
                    index = UnityEngine.Random.Range(0, 5);
                }
            }
            Blocks[curBlock].GetComponent<PlatformBlock>().ItemBlock.SetItem(index);
        }
        else
        {
            Blocks[curBlock].GetComponent<PlatformBlock>().StarBlock.gameObject.SetActive(true);
            // The star is worth the platform's number in the run.
            Blocks[curBlock].GetComponent<PlatformBlock>().StarBlock.Score = GlobalData.PlayerJumpCount + 1;
        }

        // The same rule is applied one jump further ahead, so the following platform already shows
        // its item or star before it rises.
        bool isItem = ((GlobalData.PlayerJumpCount + 2) % GlobalData.ItemAppear == 0);

        Blocks[(curBlock + 1) % Blocks.Length].GetComponent<PlatformBlock>().ItemBlock.gameObject.SetActive(isItem);
        Blocks[(curBlock + 1) % Blocks.Length].GetComponent<PlatformBlock>().StarBlock.gameObject.SetActive(!isItem);
    }

    /// <summary>
    /// Sums the first index+1 rates (as percent) and scales to the 0..10000 roll; shift moves the
    /// bound by one so adjacent ranges do not share an edge.
    /// </summary>
    private int GenerateItemRate(int index, int shift)
    {
        int range = 0;
        for (int i = 0; i < itemDisplayRate.Count; i++)
        {
            if (i <= index)
            {
                range += (int)itemDisplayRate[i];
            }
            else
            {
                break;
            }
        }
        // Dividing by 100 and multiplying by 10000 multiplies the summed percent by 100. For
        // example, a sum of 40 with shift 2 gives 4002.
        range = (int)(range / 100f * 10000f + shift);

        return range;
    }

    /// <summary>
    /// 角色起跳
    /// </summary>
    private void PlayerJump()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.Jump);

        // PlatformBlock compares this height with the landing height to choose the landing
        // animation.
        jumpBeforePosY = Player.transform.localPosition.y;
        startJump = true;
        // The horizontal move is a tween, while the vertical arc comes from physics. The blendable
        // form lets the tween add to other movement instead of overriding it.
        Player.transform.DOBlendableLocalMoveBy(new Vector3(PlatformWidth, 0, 0), GlobalData.PlayerMoveTime);
        // Zeroing the velocity first means every jump impulse starts from rest and gives the same
        // arc.
        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Player.GetComponent<Rigidbody>().AddForce(0, JumpPower, 0);
        PlayerAnime.Play("Jump1");

        // The next platform's texture comes from its ring index, so platMats needs at least
        // Blocks.Length entries.
        int nextIndex = (curBlock + 1) % Blocks.Length;
        Blocks[nextIndex].GetComponent<PlatformBlock>().m_renderer.material.mainTexture = platMats[nextIndex];
    }
    /// <summary>
    /// 主角跳跃结束
    /// </summary>
    public void OnPlayerJumpEnd()
    {
        // curBlock advances only here, after the landing has been fully handled.
        curBlock = (curBlock + 1) % Blocks.Length;
        int nextIndex = (curBlock + 1) % Blocks.Length;
        // The platform after the new current one is placed PlatformWidth ahead of it, at the same
        // height, ready for the following turn. With 3 blocks and a landing on 0, curBlock becomes
        // 1 and block 2 is moved next to block 1.
        Blocks[nextIndex].position = Blocks[curBlock].position + new Vector3(PlatformWidth, 0, 0);
        SpornNextBlock();
        SceneLooper._instance.UpdateSceneJudge(Player.transform.localPosition);
    }

    private void UseItem()
    {

    }

    [HideInInspector]
    public float jumpBeforePosY;
    private bool startJump;

    /// <summary>
    /// The rise is paused rather than killed, so it can continue at the same height once the guide
    /// hands control back.
    /// </summary>
    private void FirstGuideStep()
    {
        gamePanel.NewGuide[0].gameObject.SetActive(true);
        curTweener.Pause();
        itemTweener.Pause();
        NewPlayerGuide._instance.canOperate = true;
    }
    private void SecondGuideStep()
    {
        gamePanel.NewGuide[1].gameObject.SetActive(true);
        curTweener.Pause();
        itemTweener.Pause();
        NewPlayerGuide._instance.canOperate = true;
    }

    /// <summary>
    /// 复活或退出回调函数
    /// </summary>
    /// <param name="type"></param>
    private void UI_AdCallBack(UI_AdResultType type)
    {
        switch (type)
        {
            // A watched ad raises the revive counter before ResetGame, so ResetGame takes the
            // revive path.
            case UI_AdResultType.Watched:
                int curCount = PlayerPrefs.GetInt("Recover", 0);
                PlayerPrefs.SetInt("Recover", curCount + 1);
                ResetGame();
                break;
            case UI_AdResultType.Cancel:
            case UI_AdResultType.Exit:
                // Clearing the counter makes the next ResetGame play a fresh intro with a reset
                // jump count.
                if (PlayerPrefs.GetInt("Recover") != 0)
                {
                    PlayerPrefs.SetInt("Recover", 0);
                }
                UI_GamePanel ui = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
                ui.GameOver();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 游戏结束界面的回调函数
    /// </summary>
    /// <param name="type"></param>
    private void UI_ResultCallBack(UI_ResultType type)
    {
        switch (type)
        {
            case UI_ResultType.Restart:
                // A restart from the result screen runs the full ResetGame; no revive is involved
                // unless "Recover" is still non-zero.
                ResetGame();
                break;
            case UI_ResultType.Share_Success:
                break;
            case UI_ResultType.Share_Failed:
                break;
            case UI_ResultType.MainMenu:
                Singleton<AudioManager>.Instance.StopBGM();
                UI_StartMenu menu = UI_Manager.GetUI<UI_StartMenu>("UI_StartMenu");
                menu.Show();
                menu.backFromGame = true;

                UI_GamePanel ui = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
                ui.Hide();
                SceneLooper._instance.ResetGame();
                Player.transform.position = PlayerBeginPos;
                GameCamera.transform.position = new Vector3(Player.transform.position.x + CameraPos.x, GameCamera.transform.position.y, GameCamera.transform.position.z);
                // Deactivating the object stops Update. Unity calls Start only once per component,
                // so later activation does not run InitGame again.
                gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }


    private void StartAni_1()
    {
        Player.transform.DOBlendableLocalMoveBy(new Vector3(PlatformWidth, 0, 0), GlobalData.PlayerMoveTime);
        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // The intro jump uses a fixed force of 3000 instead of JumpPower and is not counted as a
        // jump.
        Player.GetComponent<Rigidbody>().AddForce(0, 3000, 0);
        PlayerAnime.Play("Jump1");
        // The star or item for the first platform and its neighbour is set up during the intro.
        InitBlock();
    }

    public void StartAni_2()
    {
        // The platform lifted to y 9 in ResetGame drops back to its recorded height over 2
        // seconds.
        Blocks[curBlock].DOMoveY(BlockBeginPos[curBlock].y, 2).OnComplete(Ani_2End);
    }

    private void Ani_2End()
    {
        // Clearing isPlayingStartAni lets Update resume camera following and record-marker
        // updates.
        isPlayingStartAni = false;
        DeadLine.SetActive(true);
        ResetGameStart();
    }

}
