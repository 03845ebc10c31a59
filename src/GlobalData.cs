/*
 * Static tuning values and per-run state shared by the game's classes. OpenCSVFile loads the item
 * table and the base config from packaged CSV files, and ReadBaseConfig keeps copies of the
 * baseline values. ResetData restores those copies at every game reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalData : MonoBehaviour {

    //每一局游戏的跳跃次数
    public static int PlayerJumpCount = 0;
    //分数倍率，初始值为1
    public static float ScoreRaito = 1f;
    //角色前进的耗时
    public static float PlayerMoveTime = 1f;
    //平台移动的时间
    public static float BlockMoveTime = 1f;
    //角色跳跃的高度
    public static float PlayerJumpHight = 2f;
    //道具出现的频率
    public static int ItemAppear = 6;
    //游戏中道具等数据的存储,k为道具id，V为效果持续时间
    public static Dictionary<int, int> EffectItems = new Dictionary<int, int>();
    //道具信息列表
    public static Dictionary<int, ItemInfo> ItemInfos = new Dictionary<int, ItemInfo>();
    //第一次进入游戏开始新手指引阶段
    public static bool newPlayerGuide = false;

    public static bool hasAppearAD = false;

    /// <summary>
    /// These copies are taken at the end of ReadBaseConfig, and ResetData writes them back. If
    /// ReadBaseConfig never runs, they keep their initial values.
    /// </summary>
    private static int m_PlayerJumpCount = 0;
    private static float m_ScoreRaito = 1f;
    private static float m_BlockMoveTime = 1f;

    public static int SystemLanguage = 1;

    public static string DataPath(string filename)
    {
        string f = string.Empty;
        f = "jar:file://" + Application.dataPath + "!/assets/csv/" + filename;
        Debug.Log(f);
        return f;
    }

    public static string ReadTextFromStreamingAssetsDirectory(string filename)
    {
        string f = DataPath(filename);
        using (WWW www = new WWW(f))
        {
            // The loop blocks the calling thread until the read finishes, so callers get the text
            // back synchronously.
            while (!www.isDone) { }
            return www.text;
        }
    }

    public static void OpenCSVFile()
    {
        string str = ReadTextFromStreamingAssetsDirectory("ItemInfo.csv");

        //把读取到的数据放到道具信息模板中
        ItemInfos = ItemInfo.Read(new CSVReader(str));
        ReadBaseConfig();
    }

    /// <summary>
    /// 读取表格数据
    /// </summary>
    private static void ReadBaseConfig()
    {
        string str = ReadTextFromStreamingAssetsDirectory("BaseConfig.csv");
        Dictionary<int, BaseCfg> baseCfgs = BaseCfg.Read(new CSVReader(str));

        //角色跳过上去所需要的时间
        PlayerMoveTime = baseCfgs[0].Effect;
        //平台停留的时间
        BlockMoveTime = baseCfgs[1].Effect;
        //角色跳跃的高度
        PlayerJumpHight = baseCfgs[2].Effect;
        //道具出现的频率
        ItemAppear = (int)baseCfgs[3].Effect;
        m_PlayerJumpCount = PlayerJumpCount;
        m_ScoreRaito = ScoreRaito;
        m_BlockMoveTime = BlockMoveTime;
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public static void ResetData()
    {
        int curCount = PlayerPrefs.GetInt("Recover", 0);
        // After a revive the jump count is kept so the run continues; the multiplier and platform
        // speed are always restored.
        if (curCount == 0)
        {
            PlayerJumpCount = m_PlayerJumpCount;
        }
        ScoreRaito = m_ScoreRaito;
        BlockMoveTime = m_BlockMoveTime;
    }
}
