/*
 * Holds one platform's star value and awards it when the player touches the star. The awarded
 * score is the value times GlobalData.ScoreRaito, truncated to an int, after which the star hides
 * itself. Each pickup also counts down the score-related item effects stored under keys 2 and 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameStar : MonoBehaviour
{
    /// <summary>
    /// InitBlock sets this to the platform's number in the run.
    /// </summary>
    private int score;

    public int Score
    {
        get
        {
            return score;
        }

        set
        {
            score = value;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Chara")
        {
            Singleton<AudioManager>.Instance.PlaySE(AudioManager.SoundName.NPCHitScore);

            UI_GamePanel ui = UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
            // The product is truncated to int, so a ratio of 1.5 on a star of 3 scores 4.
            ui.UpdateScore((int)(score * GlobalData.ScoreRaito), transform.position);
            gameObject.SetActive(false);

            // The entries are copied first because changing the dictionary while iterating it
            // directly would throw.
            List<KeyValuePair<int, int>> effects = new List<KeyValuePair<int, int>>();
            foreach (var item in GlobalData.EffectItems)
            {
                effects.Add(item);
            }

            for (int i = 0; i < effects.Count; i++)
            {
                switch (effects[i].Key)
                {
                    // Keys 2 and 3 lose one count per star collected. At zero the multiplier goes
                    // back to 1 and the effect entry is removed.
                    case 2:
                        GlobalData.EffectItems[effects[i].Key] -= 1;
                        if (GlobalData.EffectItems[effects[i].Key] <= 0)
                        {
                            GlobalData.ScoreRaito = 1f;
                            GlobalData.EffectItems.Remove(effects[i].Key);
                            UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
                            ui.ResetItemTip();
                        }
                        break;
                    case 3:
                        GlobalData.EffectItems[effects[i].Key] -= 1;
                        if (GlobalData.EffectItems[effects[i].Key] <= 0)
                        {
                            GlobalData.ScoreRaito = 1f;
                            GlobalData.EffectItems.Remove(effects[i].Key);
                            UI_Manager.GetUI<UI_GamePanel>("UI_GamePanel");
                            ui.ResetItemTip();
                        }
                        break;
                    default:
                        break;
                }
            }

            effects.Clear();
        }
    }
}
