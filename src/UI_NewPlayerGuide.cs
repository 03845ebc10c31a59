/*
 * Counts taps on the tutorial pictures. The first tap only logs; the second enables the GameLogic
 * object, saves NewGuide as 1 and hides the panel.
 */
using UnityEngine;

public class UI_NewPlayerGuide : UI_Base
{
    private float clickTimes = 0;

    public void OnClickTips()
    {
        clickTimes++;
        if (clickTimes == 1)
        {
            Debug.Log("显示第二张图");
        }
        else if (clickTimes == 2)
        {
            Debug.Log("进入游戏界面");
            GameLogic._instance.gameObject.SetActive(true);
            PlayerPrefs.SetInt("NewGuide", 1);
            Hide();
        }
    }
}
