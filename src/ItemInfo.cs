/*
 * Parses a CSV table of items into ItemInfo records keyed by ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemInfo:InfoBase {
    public int ID;//ID
    public string Name;//Name
    public string Description;
    public int Time;
    public float Effect;
    public static Dictionary<int, ItemInfo> Read(CSVReader reader)
    {
        Dictionary<int, ItemInfo> Dict = new Dictionary<int, ItemInfo>();
        // Row 0 is skipped, and columns 0 to 4 hold ID, Name, Description, Time and Effect. A bad
        // number makes Parse throw, and a repeated ID makes Add throw.
        for (int i = 1; i < reader.Row; i++)
        {
            ItemInfo prop = new ItemInfo();
            prop.ID = int.Parse(reader.GetData(0, i));
            prop.Name = reader.GetData(1, i);
            prop.Description = reader.GetData(2, i);
            prop.Time = int.Parse(reader.GetData(3, i));
            prop.Effect = float.Parse(reader.GetData(4, i));
            Dict.Add(prop.ID, prop);
        }
        return Dict;
    }
}
