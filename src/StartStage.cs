/*
 * The starting platform. When an object tagged Chara lands on it while haveJump is false, it plays
 * the land sound, switches the player to Jump2, moves the land effect to the player and continues
 * the intro through StartAni_2.
 */
using UnityEngine;

public class StartStage : MonoBehaviour {

    public static StartStage _instance;
    public bool haveJump = true;

    void Awake()
    {
        _instance = this;
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Chara" && haveJump == false)
        {
            Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.Land);
            // The flag is set first, so later collisions do nothing until other code sets haveJump
            // back to false.
            haveJump = true;
            //播放落地动画
            Vector3 pos = GameLogic._instance.Player.transform.localPosition;
            GameLogic._instance.PlayerAnime.CrossFade("Jump2", 0.2f);
            GameLogic._instance.landEffect.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
            GameLogic._instance.landEffect.SetActive(true);
            GameLogic._instance.StartAni_2();
        }
    }
}
