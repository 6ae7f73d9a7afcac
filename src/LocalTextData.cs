using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localized texts from Resources/LocalText.csv: the first column is the key, then one column per
/// language named in the header. Read once, on first use. A key or language missing from the
/// table gives the key itself.
/// </summary>
public class LocalTextData
{
	private static Dictionary<string, Dictionary<string, string>> _texts = null;

	public static string GetLocalText(string key, string languageKey)
	{
		if(_texts == null)
			LoadTexts();

		Dictionary<string, string> language;
		string text;
		if(key != null && _texts.TryGetValue(languageKey, out language) && language.TryGetValue(key, out text))
			return text;
		return key;
	}

	static void LoadTexts()
	{
		_texts = new Dictionary<string, Dictionary<string, string>>();
		string[,] grid = CSVReader.SplitCsvGrid(Resources.Load<TextAsset>("LocalText").text);
		for(int x = 1; x < grid.GetLength(0); x++)
		{
			if(string.IsNullOrEmpty(grid[x, 0]))
				continue;

			Dictionary<string, string> language = new Dictionary<string, string>();
			for(int y = 1; y < grid.GetLength(1); y++)
			{
				if(!string.IsNullOrEmpty(grid[0, y]) && grid[x, y] != null)
					language[grid[0, y]] = grid[x, y];
			}
			_texts[grid[x, 0]] = language;
		}
	}
}
