/*
 * A spring prop. Its two private handlers, which nothing here calls, tell the current platform to
 * start the spring effect and then hide the spring.
 */
using UnityEngine;

public class SpringItem : MonoBehaviour
{
    [HideInInspector]
    public PlatformBlock currentPlat;
    public Animator ani;

    void Awake()
    {
        ani = GetComponent<Animator>();
    }

    void OnFinishSpringAni()
    {
        // currentPlat must be set before this runs.
        currentPlat.OnSpringEffectStart();
    }

    void OnSpringEnd()
    {
        gameObject.SetActive(false);
    }
}
