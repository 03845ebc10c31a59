/*
 * Trigger volume that ends the run or drives a stone fall. A platform block entering it kills the
 * player if the block is moving, or, in GS_StoneFall, if it is Blocks[prevNextBlock]. Death then
 * broadcasts UI_AD_Show the first time and otherwise shows the result panel, after menuPopupTime.
 * A stone entering it sets GS_StoneFall and moves the line, the player and the current block down
 * together, and OnFallOver then calls OnPlayerJumpEnd.
 */
using UnityEngine;
using DG.Tweening;

public class DeadLine : MonoBehaviour
{
    public GameLogic Game;
    public GameItem item;
    public float menuPopupTime = 0.4f;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlatformBlock")
        {
            if (other.GetComponent<PlatformBlock>().Moving || (!other.GetComponent<PlatformBlock>().Moving && (Game.gameGS == GameLogic.GameState.GS_StoneFall && Game.Blocks[Game.prevNextBlock] == other.transform)))
            {
                Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.Death);
                UI_GamePanel panel = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
                Game.GameOver();
                panel.ResetTip();
                Game.PlayerAnime.CrossFade("Die", 0.0f);
                Game.deathEffect.SetActive(false);
                // Turning the effect off first makes reactivation restart it, even while it is
                // still active from an earlier death.
                Game.deathEffect.SetActive(true);
                if (!GlobalData.hasAppearAD)
                {
                    // Invoke finds the method by its name string, so renaming YieldDisplayAD or
                    // YieldDisplayResult stops the popup without an error.
                    Invoke("YieldDisplayAD", menuPopupTime);
                    GlobalData.hasAppearAD = true;
                }
                else
                {
                    Invoke("YieldDisplayResult", menuPopupTime);
                }
            }
        }
        else if (other.tag == "Stone")
        {
            Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.HugeStone);
            item = Game.Blocks[Game.curBlock].GetComponent<PlatformBlock>().ItemBlock;
            // Set before the tweens so that a resting block meeting the line during the fall is
            // judged by the stone-fall rule.
            Game.gameGS = GameLogic.GameState.GS_StoneFall;
            Game.stone.SetActive(false);
            Game.stoneExploseEffect.SetActive(false);
            Game.stoneExploseEffect.transform.localPosition = new Vector3(Game.stone.transform.localPosition.x, Game.stone.transform.localPosition.y, Game.stone.transform.localPosition.z);
            Game.stoneExploseEffect.SetActive(true);
            // All three move down by the current block's item Effect over the same duration; with
            // Effect 3, a line at y 10 ends at 7. Only this tween has a callback, so OnFallOver
            // runs once per fall.
            transform.DOMoveY(transform.position.y - GlobalData.ItemInfos[item.GetItem()].Effect, Game.fallDurationTime).OnComplete(OnFallOver);
            Game.Player.transform.DOMoveY(Game.Player.transform.position.y - GlobalData.ItemInfos[item.GetItem()].Effect, Game.fallDurationTime);
            Game.Blocks[Game.curBlock].DOMoveY(Game.Blocks[Game.curBlock].position.y - GlobalData.ItemInfos[item.GetItem()].Effect, Game.fallDurationTime);
        }
    }
    void OnFallOver()
    {
        Game.OnPlayerJumpEnd();
    }
    void YieldDisplayAD()
    {
        Messenger<int>.Broadcast("UI_AD_Show", 0);
    }
    void YieldDisplayResult()
    {
        UI_GamePanel panel = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
        panel.GameOver();
    }
}
