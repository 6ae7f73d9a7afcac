using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Single data manager that survives scene loads. Awake loads the saved tables and the data tables
/// in Resources; Start sets up the achievement manager.
/// </summary>
public class DataManager : MonoBehaviour
{
	private static DataManager _instance = null;
	public static DataManager Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Must match a language column header in LocalText.csv, or every text falls back to its key.
	/// </summary>
	public string _languageKey = "ko_KR";

	public List<AchievemantData> _achieveData;
	public List<AchievemantData> _dailyAchieveData;
	public List<StageData> _stageSplit;
	public PlayerData _playerData;

	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;

			// LoadData replaces the lists, so the default rows below must be added after it, not
			// before.
			GLManager.LoadData();
			_achieveData = LoadAchieveData("Achievemant");
			_dailyAchieveData = LoadAchieveData("DailyAchievemant");
			_stageSplit = LoadStageData();
			_playerData = LoadPlayerData();

			// 저장 데이터가 없으면 기본 행을 만든다.
			if(GLManager.saveDataTableList.Count == 0)
				GLManager.saveDataTableList.Add(new Hashtable());
			// One row per loaded achievement keeps achievemantTableList[index] in range. Extra
			// saved rows are kept.
			while(GLManager.achievemantTableList.Count < _achieveData.Count)
				GLManager.achievemantTableList.Add(new Hashtable());

			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// A duplicate loads nothing, and its Start still runs the achievement setup on the
			// first instance's manager.
			Destroy(gameObject);
		}
	}

	// Sorting needs the queues that SetAchievemantManager creates, so each runs to its end in turn.
	IEnumerator Start()
	{
		yield return StartCoroutine(AchievemantManager.Instance.SetAchievemantManager());
		yield return StartCoroutine(AchievemantManager.Instance.SetAchievemantData());
	}

	//플레이어 기본 데이터 (saveDataTableList[0])
	public int PlayerAtkLv
	{
		get { return GetBasicValue("AtkLv"); }
	}

	public int PlayerDefLv
	{
		get { return GetBasicValue("DefLv"); }
	}

	public int PlayerSpeedLv
	{
		get { return GetBasicValue("SpeedLv"); }
	}

	public int GetUserAchieveProgress(int index)
	{
		// Example: index 3 reads the key AchieveProgress3. A key never saved reads 0.
		return GetBasicValue(string.Format("AchieveProgress{0}", index));
	}

	public int GetUserAchieveProgress(E.ACHIEVEMANT type)
	{
		return GetUserAchieveProgress((int)type);
	}

	public void SetUserAchieveProgress(int index, int value)
	{
		GLManager.saveDataTableList[0][string.Format("AchieveProgress{0}", index)] = value;
		// Every set writes the whole save file.
		GLManager.SaveData();
	}

	//업적 데이터 (achievemantTableList[i] 는 업적 i 의 행)
	public bool GetAchieveSuccess(int index)
	{
		return GetAchieveValue(index, "Success");
	}

	public void SetAchieveSuccess(int index, bool success)
	{
		// Throws for an index at or past the row count padded in Awake.
		GLManager.achievemantTableList[index]["Success"] = success;
		GLManager.SaveAchieveData();
	}

	public bool GetRewardState(int index)
	{
		return GetAchieveValue(index, "Reward");
	}

	int GetBasicValue(string key)
	{
		object value = GLManager.saveDataTableList[0][key];
		// A stored value must be a boxed int; any other type throws on the cast.
		return value == null ? 0 : (int)value;
	}

	bool GetAchieveValue(int index, string key)
	{
		object value = GLManager.achievemantTableList[index][key];
		// A missing key reads as false.
		return value != null && (bool)value;
	}

	//테이블 로드 : 첫 줄(헤더)과 빈 줄은 건너뛴다.
	List<string[]> ReadTable(string path)
	{
		List<string[]> rows = new List<string[]>();
		// The grid is [column, row], and row 0 is the header. A missing asset throws at .text.
		string[,] grid = CSVReader.SplitCsvGrid(Resources.Load<TextAsset>(path).text);
		for(int y = 1; y < grid.GetLength(1); y++)
		{
			// A row with an empty first cell is skipped, whatever its other cells hold.
			if(string.IsNullOrEmpty(grid[0, y]))
				continue;

			string[] row = new string[grid.GetLength(0)];
			for(int x = 0; x < row.Length; x++)
				row[x] = grid[x, y];
			rows.Add(row);
		}
		return rows;
	}

	List<AchievemantData> LoadAchieveData(string path)
	{
		List<AchievemantData> list = new List<AchievemantData>();
		foreach(string[] row in ReadTable(path))
		{
			AchievemantData data = new AchievemantData();
			data._index = int.Parse(row[0]);
			data._name = row[1];
			data._desc = row[2];
			// Enum.Parse is case-sensitive and throws on a name not in the enum. It also accepts a
			// plain number.
			data._achievetype = (E.ACHIEVEMANT)Enum.Parse(typeof(E.ACHIEVEMANT), row[3]);
			data._succesCount = int.Parse(row[4]);
			data._rewardType = (E.REWARDTYPE)Enum.Parse(typeof(E.REWARDTYPE), row[5]);
			data._reward = int.Parse(row[6]);
			list.Add(data);
		}
		return list;
	}

	List<StageData> LoadStageData()
	{
		List<StageData> list = new List<StageData>();
		foreach(string[] row in ReadTable("Stage"))
		{
			StageData data = new StageData();
			data._name = row[0];
			data._clearScore = int.Parse(row[1]);
			data._secondCP = ParseFloat(row[2]);
			data._attackCP = ParseFloat(row[3]);
			data._enemyHpMult = ParseFloat(row[4]);
			data._enemyRegenCoolTime = ParseFloat(row[5]);
			list.Add(data);
		}
		return list;
	}

	PlayerData LoadPlayerData()
	{
		PlayerData playerData = new PlayerData();
		playerData._dicStateData = new Dictionary<string, PlayerStateData>();
		foreach(string[] row in ReadTable("PlayerState"))
		{
			PlayerStateData data = new PlayerStateData();
			data._name = row[0];
			data._animName = row[1];
			data._rank = int.Parse(row[2]);
			data._stateOverTime = ParseFloat(row[3]);
			data._stateChangeTime = ParseFloat(row[4]);
			// A repeated state name overwrites the earlier row.
			playerData._dicStateData[data._name] = data;
		}
		return playerData;
	}

	static float ParseFloat(string value)
	{
		// Invariant culture parses "1.5" the same on every device locale.
		return float.Parse(value, CultureInfo.InvariantCulture);
	}
}
