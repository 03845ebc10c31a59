/*
 * Leapfrogs two 3D scene sections so the road keeps going. Awake registers the static instance and
 * saves the former section's x. Start loads the Road scene additively, and a ScenePosController
 * there sets curScene and its x. When the player nears curScene, UpdateSceneJudge moves the
 * section behind to one sceneDistance ahead of curScene and swaps the two references. ResetGame
 * puts both sections back at their saved x.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLooper : MonoBehaviour
{
    public static SceneLooper _instance;

    Transform tempScene;
    public Transform curScene;
    public Transform formerScene;

    [HideInInspector]
    public float formerOriPosX, curOriPosX;

    [HideInInspector]
    public int sceneIndex = 1;

    public float sceneDistance = 24f;

    [Header("在距离当前场景的坐标x点多少处开始生成下一个3D场景")]
    public float updateSceneDistance = 6f;

    void Awake()
    {
        Debug.Log("pack" + Application.identifier);
        Screen.fullScreen = true;
        _instance = this;
        formerOriPosX = formerScene.localPosition.x;
    }

    void Start()
    {
        SceneManager.LoadSceneAsync("Road", LoadSceneMode.Additive);
    }

    /// <summary>
    /// 通过角色传来的x位置判断场景切换问题
    /// </summary>
    public void UpdateSceneJudge(Vector3 playerPos)
    {
        // This triggers once the player is within updateSceneDistance of the current section's x.
        // For example, a section at 24 with a distance of 6 triggers from x 18 onward.
        if (playerPos.x >= curScene.localPosition.x - updateSceneDistance)
        {
            sceneIndex++;
            // sceneIndex starts at 1 and is incremented first, so this test passes on every
            // trigger. Its value only tells ResetGame that a move has happened.
            if (sceneIndex >= 2)
            {
                formerScene.localPosition = curScene.localPosition + new Vector3(sceneDistance, 0, 0);
                tempScene = curScene;
                curScene = formerScene;
                formerScene = tempScene;
            }
        }
    }

    public void ResetGame()
    {
        // While sceneIndex is still 1, no section has moved, so there is nothing to restore.
        if (sceneIndex == 1)
            return;
        sceneIndex = 1;
        // Only x is restored; y and z keep their current values.
        formerScene.localPosition = new Vector3(formerOriPosX, formerScene.localPosition.y, formerScene.localPosition.z);
        curScene.localPosition = new Vector3(curOriPosX, curScene.localPosition.y, curScene.localPosition.z);
    }
}
