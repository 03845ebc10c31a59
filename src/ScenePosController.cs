/*
 * Places this object one sceneDistance ahead of SceneLooper's former section, makes it the current
 * section and saves its x for ResetGame. It needs SceneLooper._instance to be set already.
 */
using UnityEngine;

public class ScenePosController : MonoBehaviour
{
    void Awake()
    {
        transform.localPosition = SceneLooper._instance.formerScene.localPosition + new Vector3(SceneLooper._instance.sceneDistance, 0, 0);
        SceneLooper._instance.curScene = transform;
        SceneLooper._instance.curOriPosX = transform.localPosition.x;
    }
}
