using UnityEngine;

/// <summary>
/// Base of every panel that UI_Manager registers: Init starts it hidden, Show and Hide switch its
/// object on and off.
/// </summary>
public class UI_Base : MonoBehaviour
{
    public virtual void Init()
    {
        Hide();
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
