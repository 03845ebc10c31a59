/*
 * Possible outcomes of an ad prompt, with explicit values 0 to 2.
 */
using UnityEngine;

public enum UI_AdResultType
{
    Watched = 0,
    Cancel= 1,
    Exit = 2
}
