/*
 * A panel with no behaviour of its own: Init, Show and Hide only call the UI_Base versions.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Ranking : UI_Base
{



    public override void Init()
    {
        base.Init();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
