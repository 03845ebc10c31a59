using System.Collections.Generic;

/// <summary>
/// Splits csv text into rows of cells; row 0 is the header, blank lines are skipped.
/// </summary>
public class CSVReader
{
    private List<string[]> rows = new List<string[]>();

    public CSVReader(string text)
    {
        foreach (string line in text.Split('\n'))
        {
            string row = line.TrimEnd('\r');
            if (row.Trim().Length > 0)
            {
                rows.Add(row.Split(','));
            }
        }
    }

    public int Row
    {
        get { return rows.Count; }
    }

    public string GetData(int col, int row)
    {
        return rows[row][col].Trim();
    }
}
