/*
 * Handles the player landing on a rising platform. On the first contact while Moving is set, the
 * platform and player dip and rebound, a landing animation is chosen by fall height, and active
 * item effects are counted down. After the rebound the dead line moves to this platform and, after
 * landTime, OnMoveEnd either shows the spring, drops the stone, or calls GameLogic.OnPlayerJumpEnd
 * to continue the loop. The spring path continues when OnSpringEffectStart is called; it lifts the
 * platform, the player and the dead line together before OnSpringUp hands back to OnPlayerJumpEnd.
 */
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class PlatformBlock : MonoBehaviour
{
    public GameLogic Game;
    public UI_GamePanel Panel;
    [HideInInspector]
    public bool Moving;
    /// <summary>
    /// 平台上存在的人物
    /// </summary>
    private Transform player;
    /// <summary>
    /// 移动的距离
    /// </summary>
    public float MoveLength = 0.2f;
    /// <summary>
    /// 移动的时间
    /// </summary>
    public float MoveTime = 0.1f;
    /// <summary>
    /// 弹簧是否弹起
    /// </summary>
    private bool isSpringUp;
    /// <summary>
    /// 天空石头是否下落
    /// </summary>
    private bool isFallDown;
    /// <summary>
    /// 落地的延迟
    /// </summary>
    private float landTime;

    public MeshRenderer m_renderer;
    public GameItem ItemBlock;
    public GameStar StarBlock;

    private void OnCollisionEnter(Collision collision)
    {
        // Moving is cleared below, so only the first contact during a rise counts as a landing.
        if (collision.gameObject.tag == "Chara" && Moving)
        {
            Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.Land);

            Game.prevNextBlock = (Game.curBlock + 1) % Game.Blocks.Length;
            Vector3 localPos = Game.Player.transform.localPosition;
            // Turning the effect off and on restarts it at the player's position.
            Game.landEffect.SetActive(false);
            Game.landEffect.transform.localPosition =  new Vector3(localPos.x, localPos.y, localPos.z);
            Game.landEffect.SetActive(true);

            // The dip goes down by MoveLength over MoveTime, and OnDownEnd brings it back up over
            // the same time. For example, 0.2 units down in 0.1s and back up in 0.1s.
            transform.DOLocalMoveY(transform.localPosition.y - MoveLength, MoveTime).OnComplete(OnDownEnd);
            player = collision.transform;
            player.DOLocalMoveY(player.localPosition.y - MoveLength, MoveTime);
            Moving = false;

            // The fall height is the take-off height minus the landing height. For example, taking
            // off at 5 and landing at 1.5 gives a drop of 3.5, which reaches a limit of 3 and
            // picks Jump3 with landTimes[0]. landTimes therefore needs two entries.
            if (Game.jumpBeforePosY - Game.Player.transform.localPosition.y >= Game.jumpAnimHeightDistance)
            {
                Game.PlayerAnime.Play("Jump3");
                landTime = Game.landTimes[0];
            }
            else
            {
                Game.PlayerAnime.Play("Jump2");
                landTime = Game.landTimes[1];
            }

            // The entries are copied so the dictionary can be changed while looping over them.
            List<KeyValuePair<int, int>> effects = new List<KeyValuePair<int, int>>();
            foreach (var item in GlobalData.EffectItems)
            {
                effects.Add(item);
            }

            UI_GamePanel panel = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");

            for (int i = 0; i < effects.Count; i++)
            {
                switch (effects[i].Key)
                {
                    // Keys 0 and 4 last a number of landings. At zero, BlockMoveTime is divided by
                    // the item's Effect; for example, 2 divided by Effect 2 gives 1.
                    case 0:
                        GlobalData.EffectItems[effects[i].Key] -= 1;
                        if (GlobalData.EffectItems[effects[i].Key] <= 0)
                        {
                            GlobalData.BlockMoveTime /= GlobalData.ItemInfos[effects[i].Key].Effect;
                            GlobalData.EffectItems.Remove(effects[i].Key);
                            panel.ResetItemTip();
                        }
                        break;
                    // Keys 1 and 5 are used up on the next landing and only set flags that
                    // OnMoveEnd reads.
                    case 1:
                        GlobalData.EffectItems.Remove(effects[i].Key);
                        isSpringUp = true;
                        break;
                    case 4:
                        GlobalData.EffectItems[effects[i].Key] -= 1;
                        if (GlobalData.EffectItems[effects[i].Key] <= 0)
                        {
                            GlobalData.BlockMoveTime /= GlobalData.ItemInfos[effects[i].Key].Effect;
                            GlobalData.EffectItems.Remove(effects[i].Key);
                            panel.ResetItemTip();
                        }
                        break;
                    case 5:
                        GlobalData.EffectItems.Remove(effects[i].Key);
                        isFallDown = true;
                        break;
                    default:
                        break;
                }
            }

            effects.Clear();
        }
    }

    private void OnDownEnd()
    {
        transform.DOLocalMoveY(transform.localPosition.y + MoveLength, MoveTime).OnComplete(OnUpEnd);
        player.DOLocalMoveY(player.localPosition.y + MoveLength, MoveTime);
    }

    /// <summary>
    /// 延迟播放角色跳跃动画
    /// </summary>
    private void OnUpEnd()
    {
        // curBlock has not advanced yet, so the dead line moves to the platform just landed on.
        Game.DeadLine.transform.position = Game.Blocks[Game.curBlock].transform.position;
        StartCoroutine(DelayMoveEnd());
    }

    /// <summary>
    /// 延迟跳跃
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayMoveEnd()
    {
        yield return new WaitForSeconds(landTime);
        OnMoveEnd();
    }

    /// <summary>
    /// 落地延迟结束，处理弹簧、石头或进入下一个平台
    /// </summary>
    public void OnMoveEnd()
    {
        // When both flags are set, the spring runs first and isFallDown stays set for a later
        // OnMoveEnd.
        if (isSpringUp)
        {
            Game.springItem.gameObject.SetActive(true);
            // The spring is placed springToPlatDistance below this platform, and currentPlat
            // points it back to this platform.
            Game.springItem.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - Game.springToPlatDistance, transform.localPosition.z);
            Game.springItem.ani.Play("Jump");
            Game.springItem.currentPlat = this;
            isSpringUp = false;
        }
        else
        {
            if (!isFallDown)
            {
                Game.OnPlayerJumpEnd();
            }
            else
            {
                // The stone appears stoneDistance ahead of the current platform at the absolute
                // height stoneHight. Its velocity is zeroed so it falls from rest. This branch
                // does not call OnPlayerJumpEnd.
                Game.stone.transform.position = new Vector3(Game.Blocks[Game.curBlock].transform.position.x + Game.stoneDistance, Game.stoneHight
                    , Game.Blocks[Game.curBlock].transform.position.z);
                Game.stone.SetActive(true);
                Game.stone.GetComponent<Rigidbody>().velocity = Vector3.zero;
                isFallDown = false;
            }
        }
    }

    /// <summary>
    /// 弹簧弹起的动画开始
    /// </summary>
    public void OnSpringEffectStart()
    {
        Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.Jump);

        float climbHeight = 0;
        // The climb is capped so the dead line never rises above its start height. For example,
        // start 4, current 1 and Effect 5 give 1 + 5 > 4, so the climb is 3.
        if (Game.DeadLine.transform.position.y + GlobalData.ItemInfos[ItemBlock.GetItem()].Effect > Game.DeadLineBeginPos.y)
        {
            climbHeight = Game.DeadLineBeginPos.y - Game.DeadLine.transform.position.y;
        }
        else
        {
            climbHeight = GlobalData.ItemInfos[ItemBlock.GetItem()].Effect;
        }
        // The platform, the player and the dead line all move by the same amount over the same
        // time, so they stay aligned.
        transform.DOMoveY(transform.position.y + climbHeight, Game.fallDurationTime).OnComplete(OnSpringUp);
        player.DOMoveY(player.position.y + climbHeight, Game.fallDurationTime);
        Game.DeadLine.transform.DOMoveY(Game.DeadLine.transform.position.y + climbHeight, Game.fallDurationTime);
        Game.PlayerAnime.Play("Jump4");
    }
    /// <summary>
    /// 弹簧弹起的动画结束
    /// </summary>
    private void OnSpringUp()
    {
        UI_GamePanel ui = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
        ui.ResetItemTip();
        Game.PlayerAnime.CrossFade("Sst", 0.2f);
        // After the spring lift, the normal loop continues with the next platform.
        Game.OnPlayerJumpEnd();
    }
}
