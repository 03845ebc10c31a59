/*
 * Parses a CSV table into BaseCfg records keyed by ID.
 */
using System.Collections.Generic;
public class BaseCfg:InfoBase
{
    public int ID;//ID
    public string Name;//Name
    public float Effect;//Effect
    /// <summary>
    /// 读取路径下的csv文件
    /// </summary>
    /// <param name="reader">csv读取</param>
    /// <returns></returns>
    public static Dictionary<int, BaseCfg> Read(CSVReader reader)
    {
        Dictionary<int, BaseCfg> Dict = new Dictionary<int, BaseCfg>();
        // Row 0 is skipped, and columns are 0 ID, 1 Name, 2 Effect; with Row 3, rows 1 and 2 are
        // read. A non-numeric ID or Effect makes Parse throw, and a repeated ID makes Add throw.
        for (int i = 1; i < reader.Row; i++)
        {
            BaseCfg prop = new BaseCfg();
            prop.ID = int.Parse(reader.GetData(0, i));
            prop.Name = reader.GetData(1, i);
            prop.Effect = float.Parse(reader.GetData(2, i));
            Dict.Add(prop.ID, prop);
        }
        return Dict;
    }
}
