/*
 * Holds the player's Animator and the platform the player stands on. OnPlayerAniEnd, which nothing
 * in this class calls, blends back to the Sst state and tells that platform the move has ended.
 */
using UnityEngine;

public class PlayerAni : MonoBehaviour
{
    Animator ani;

    [HideInInspector]
    public bool isSpringUp;

    [HideInInspector]
    public bool isFallDown;

    [HideInInspector]
    public PlatformBlock currentPlat;

    private void Awake()
    {
        ani = GetComponent<Animator>();
    }

    //player动作结束
    private void OnPlayerAniEnd()
    {
        ani.CrossFade("Sst", 0.2f);
        // currentPlat must be assigned before OnPlayerAniEnd runs.
        currentPlat.OnMoveEnd();
    }
}
