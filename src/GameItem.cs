/*
 * Pickup that applies the effect of the id given by SetItem when an object tagged Chara touches
 * it. The touch disables the collider, plays the chest animation and particles, and shows the
 * item's name and description sprites on UI_GamePanel. It then changes GlobalData values or the
 * saved Recover count according to the id. One second later HideItem rewinds the animation and
 * hides the object with its collider re-enabled, ready to be shown again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameItem : MonoBehaviour
{
    private int itemid;

    public GameLogic Game;
    public Animator ani;
    public ParticleSystem particle;
    public float ItemDesDurationTime = 0.5f;

    public void SetItem(int id)
    {
        itemid = id;
    }
    public int GetItem()
    {
        return itemid;
    }
    void Start()
    {
        UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Chara")
        {
            particle.gameObject.SetActive(true);
            Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.NPCHitItem);
            UpdateItemEffect();
            // Disabled so that a second contact cannot apply the effect again before HideItem
            // runs.
            GetComponent<BoxCollider>().enabled = false;
            ani.Play("Eff_baoxiang");
            Invoke("HideItem", 1);
        }
    }
    void HideItem()
    {
        ani.Play("Eff_baoxiang", 0, 0.0f);
        // Update(0) applies the rewound first frame at once, so the chest does not keep its open
        // pose when next activated.
        ani.Update(0.0f);
        ani.transform.Find("ER_Chest").transform.localRotation = Quaternion.identity;
        particle.gameObject.SetActive(false);
        gameObject.SetActive(false);
        GetComponent<BoxCollider>().enabled = true;
    }
    //道具效果
    void UpdateItemEffect()
    {
        UI_GamePanel panel = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
        // Cancels every pending Invoke on the panel, so a timer from an earlier pickup cannot act
        // on this display.
        panel.CancelInvoke();
        panel.ItemName.color = Color.white;
        panel.ItemName.sprite = panel.itemDesContent[itemid];
        panel.ItemName.SetNativeSize();
        Vector3 pos = panel.ItemDes.transform.position;
        panel.ItemDes.transform.position = new Vector3(pos.x, panel.itemDesPosY, pos.z);
        panel.ItemDes.color = Color.white;
        panel.ItemDes.sprite = panel.itemDesExpContent[itemid];
        panel.ItemDes.SetNativeSize();
        panel.ItemDes.DOFade(0.0f, ItemDesDurationTime);
        // The description fades out while rising 100 units above itemDesPosY; it is reset to that
        // height first, so repeated pickups start from the same spot.
        panel.ItemDes.transform.DOMoveY(panel.itemDesPosY + 100.0f, ItemDesDurationTime);
        switch (itemid)
        {
            // Ids 0 and 4 scale BlockMoveTime and register Time + 1: BlockMoveTime 2 with Effect
            // 0.5 becomes 1. Ids 2 and 3 scale ScoreRaito instead, and ids 1 and 5 only register
            // Time.
            case 0:
                GlobalData.BlockMoveTime *= GlobalData.ItemInfos[itemid].Effect;
                GlobalData.EffectItems.Add(itemid, GlobalData.ItemInfos[itemid].Time + 1);
                panel.ItemTipFlash();
                break;
            case 1:
                GlobalData.EffectItems.Add(itemid, GlobalData.ItemInfos[itemid].Time);
                panel.ItemTipFlash();
                break;
            case 2:
                GlobalData.ScoreRaito *= GlobalData.ItemInfos[itemid].Effect;
                GlobalData.EffectItems.Add(itemid, GlobalData.ItemInfos[itemid].Time);
                panel.ItemTipFlash();
                break;
            case 3:
                GlobalData.ScoreRaito *= GlobalData.ItemInfos[itemid].Effect;
                GlobalData.EffectItems.Add(itemid, GlobalData.ItemInfos[itemid].Time);
                panel.ItemTipFlash();
                break;
            case 4:
                GlobalData.BlockMoveTime *= GlobalData.ItemInfos[itemid].Effect;
                GlobalData.EffectItems.Add(itemid, GlobalData.ItemInfos[itemid].Time + 1);
                panel.ItemTipFlash();
                break;
            case 5:
                GlobalData.EffectItems.Add(itemid, GlobalData.ItemInfos[itemid].Time);
                panel.ItemName.DOFade(0.0f, 1.6f);
                break;
            case 6:
                int m_recover = PlayerPrefs.GetInt("Recover", 0);
                // The cast truncates Effect, so 1.9 adds 1 to the saved Recover count.
                PlayerPrefs.SetInt("Recover", m_recover + (int)GlobalData.ItemInfos[itemid].Effect);
                panel.ItemName.DOFade(0.0f, 1.6f);
                break;
            default:
                break;
        }
    }
}
