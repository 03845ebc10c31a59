/*
 * Swings the object back and forth on a diagonal. Two coroutines start each other in turn: one
 * tweens the position 80 units right and 80 down over 0.4 seconds, and the other tweens it back to
 * the start point saved in Awake.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Finger : MonoBehaviour
{
    float oriPosX;
    float oriPosY; 

    public float horiDistance = 1f;
    public float vertDistance = 1f;
    public float shakeSpeed = 1f;

    void Awake()
    {
        // The start point is saved once, so each swing is measured from the same place and not
        // from wherever the last tween stopped.
        oriPosX = transform.position.x;
        oriPosY = transform.position.y;
    }

    void Start()
    {
        StartCoroutine(Hori());
    }

    IEnumerator Hori()
    {
        transform.DOMoveX(oriPosX + 80f, 0.4f);
        transform.DOMoveY(oriPosY - 80f, 0.4f);
        yield return new WaitForSeconds(0.4f);
        // Each coroutine starts the other instead of looping, so a new coroutine begins every 0.4
        // seconds.
        StartCoroutine(Vert());
    }

    IEnumerator Vert()
    {
        transform.DOMoveX(oriPosX, 0.4f);
        transform.DOMoveY(oriPosY, 0.4f);
        yield return new WaitForSeconds(0.4f);
        StartCoroutine(Hori());
    }
}
