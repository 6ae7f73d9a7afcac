/*
 * Parses CSV text into a string grid indexed [column, row]. SplitCsvGrid splits the text into
 * lines, runs SplitCsvLine's regex over each line and unescapes doubled quotes; DebugOutputGrid
 * logs a grid with "|" between cells.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Linq;

public class CSVReader : MonoBehaviour {

    static public void DebugOutputGrid(string[,] grid)
    {
        string textOutput = "";
        // GetUpperBound returns the last index. Because SplitCsvGrid pads one extra column and
        // row, the loops stop just before the padding.
        for (int y = 0; y < grid.GetUpperBound(1); y++)
        {
            for (int x = 0; x < grid.GetUpperBound(0); x++)
            {

                textOutput += grid[x, y];
                textOutput += "|";
            }
            textOutput += "\n";
        }
        Debug.Log(textOutput);
    }

    static public string[,] SplitCsvGrid(string csvText)
    {
        // Splits on the '\n' character only. A trailing '\r' stays on each line, but the regex
        // keeps it out of unquoted fields.
        string[] lines = csvText.Split("\n"[0]);

        // find the max number of columns
        int maxColumns = 0;
        for (int index = 0; index < lines.Length; index++)
        {
            string[] columns = SplitCsvLine(lines[index]);
            maxColumns = Mathf.Max(maxColumns, columns.Length);
        }

        // create a new 2D string grid to output to
        string[,] outputGrid = new string[maxColumns + 1, lines.Length + 1];
        for (int y = 0; y < lines.Length; y++)
        {
            string[] columns = SplitCsvLine(lines[y]);
            for (int x = 0; x < columns.Length; x++)
            {
                outputGrid[x, y] = columns[x];
                // A quoted field "a""b" is captured as a""b by the regex and becomes a"b here.
                outputGrid[x, y] = outputGrid[x, y].Replace("\"\"", "\"");
            }
        }
        return outputGrid;
    }

    static public string[] SplitCsvLine(string line)
    {
        // Each match yields one field from the named group x, which is group 1 under
        // ExplicitCapture. An empty field matches through the lookahead, so "a,,b" gives "a", ""
        // and "b".
        return (from Match m in Regex.Matches(line, @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)", RegexOptions.ExplicitCapture)select m.Groups[1].Value).ToArray();
    }
}
