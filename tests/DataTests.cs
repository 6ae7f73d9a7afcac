/*
 * Tests the data layer: DataManager's tables loaded from CSV resources, progress saved across
 * reloads, and localized text lookup with fallback. It also covers the CSVReader grid parser, the
 * DataClass save bundle's byte round trip and write-back, and PlayerData.Clone. Most tests start a
 * scene with TestScene.Start so GLManager and PlayerPrefs are filled before they are read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void TablesLoadIntoTheirClassesWithoutHeaderOrEmptyRows()
	{
		DataManager data = TestScene.Start()._dataManager;

		Assert.Equal(25, data._achieveData.Count);
		AchievemantData first = data._achieveData[0];
		// Comparing tuples checks all six fields of the first row in one assert.
		Assert.Equal((0, "ACHIEVE_KILLCOUNTA_1", E.ACHIEVEMANT.KILLCOUNTA, 10, E.REWARDTYPE.GOLD, 100),
			(first._index, first._name, first._achievetype, first._succesCount, first._rewardType, first._reward));
		Assert.Equal(8, data._dailyAchieveData.Count);
		Assert.Equal(17, data._stageSplit.Count);
		Assert.Equal(("STAGE_2", 2000, 1.1f), (data._stageSplit[1]._name, data._stageSplit[1]._clearScore, data._stageSplit[1]._secondCP));
		Assert.Equal(25, data._playerData._dicStateData.Count);
		Assert.Equal(3, data._playerData._dicStateData["Guard"]._rank);
	}

	[Fact]
	public void ProgressAndSuccessSurviveANewLoad()
	{
		DataManager data = TestScene.Start()._dataManager;
		data.SetUserAchieveProgress((int)E.ACHIEVEMANT.PLAYCOUNT, 7);
		data.SetAchieveSuccess(3, true);

		// A full teardown and Load shows that progress and success flags were saved, not only held
		// in memory.
		EngineLoop.DestroyAll();
		data = TestScene.Load()._dataManager;

		Assert.Equal(7, data.GetUserAchieveProgress(E.ACHIEVEMANT.PLAYCOUNT));
		Assert.True(data.GetAchieveSuccess(3));
		Assert.False(data.GetAchieveSuccess(2));
	}

	[Fact]
	public void LocalTextFallsBackToTheKey()
	{
		Assert.Equal("업적 달성!", LocalTextData.GetLocalText("TEXT_ACHIEVE_DONE", "ko_KR"));
		Assert.Equal("Achievement complete!", LocalTextData.GetLocalText("TEXT_ACHIEVE_DONE", "en_US"));
		// An unknown key and an unknown language both give the key back.
		Assert.Equal("NO_SUCH_KEY", LocalTextData.GetLocalText("NO_SUCH_KEY", "ko_KR"));
		Assert.Equal("TEXT_ACHIEVE_DONE", LocalTextData.GetLocalText("TEXT_ACHIEVE_DONE", "fr_FR"));
	}

	[Fact]
	public void DebugOutputGridLogsTheCells()
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Debug.Log writes to Console here, so redirecting Console.Out captures it; finally
		// restores it for later tests.
		Console.SetOut(log);
		try
		{
			CSVReader.DebugOutputGrid(CSVReader.SplitCsvGrid("a,b\nc,d"));
		}
		finally
		{
			Console.SetOut(console);
		}
		// Each cell is followed by '|' and each row by "\n", and Console.WriteLine adds a newline
		// at the end.
		Assert.Equal("a|b|\nc|d|\n" + Environment.NewLine, log.ToString());
	}

	[Fact]
	public void SplitCsvGridHandlesQuotesAndShortRows()
	{
		// The grid is indexed [column, row]. Three columns and three rows give 4 by 4, with one
		// spare column and one spare row that read null.
		string[,] grid = CSVReader.SplitCsvGrid("name,\"a,b\",\"say \"\"hi\"\"\"\nx,,z\nshort");
		Assert.Equal(4, grid.GetLength(0));
		Assert.Equal(4, grid.GetLength(1));
		// A quoted comma stays in its cell, and a doubled quote becomes one quote.
		Assert.Equal(new[] { "name", "a,b", "say \"hi\"" }, new[] { grid[0, 0], grid[1, 0], grid[2, 0] });
		Assert.Equal(new[] { "x", "", "z" }, new[] { grid[0, 1], grid[1, 1], grid[2, 1] });
		Assert.Equal("short", grid[0, 2]);
		// Cells missing from a short row are null, unlike an empty field between commas, which is
		// an empty string.
		Assert.Null(grid[1, 2]);
		Assert.Null(grid[0, 3]);
	}

	[Fact]
	public void SaveBundleRoundTripsAndSavesBack()
	{
		TestScene.Start();
		DataClass bundle = new DataClass();
		// A new bundle holds GLManager's own list, not a copy, and takes the daily slots from
		// PlayerPrefs.
		Assert.Same(GLManager.saveDataTableList, bundle.PlayerBasic);
		Assert.Equal(PlayerPrefs.GetInt("Daily3"), bundle.dailyRandomIndex[3]);

		bundle.Tutorial = 1;
		bundle.dailyValue[2] = 4;
		bundle.PlayerBasic = new List<Hashtable> { new Hashtable { { "AtkLv", 5 } } };
		DataClass copy = DataClass.FromByteArray(DataClass.ToByteArray(bundle));
		Assert.Equal(5, copy.PlayerBasic[0]["AtkLv"]);
		Assert.Equal(bundle.dailyRandomIndex, copy.dailyRandomIndex);
		Assert.Equal(4, copy.dailyValue[2]);

		// Saving back writes Tutorial and the daily values to PlayerPrefs, and the player table
		// survives a fresh Load as PlayerAtkLv 5.
		copy.SaveDataToGLManager();
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal(4, PlayerPrefs.GetInt("Daily2Value"));
		EngineLoop.DestroyAll();
		Assert.Equal(5, TestScene.Load()._dataManager.PlayerAtkLv);

		// A Version value in the table, an empty array and four arbitrary bytes each give null
		// instead of a bundle.
		bundle.PlayerBasic[0]["Version"] = new Version(1, 0);
		Assert.Null(DataClass.FromByteArray(DataClass.ToByteArray(bundle)));
		Assert.Null(DataClass.FromByteArray(new byte[0]));
		Assert.Null(DataClass.FromByteArray(new byte[] { 0, 1, 2, 3 }));
	}

	[Fact]
	public void PlayerDataCloneCopiesStatsAndTakesSavedLevels()
	{
		DataManager data = TestScene.Start()._dataManager;
		GLManager.saveDataTableList[0]["AtkLv"] = 2;
		GLManager.saveDataTableList[0]["DefLv"] = 3;
		GLManager.saveDataTableList[0]["SpeedLv"] = 4;
		data._playerData._hp = 100f;
		data._playerData._attack = 12f;
		data._playerData._maxSkillShotBullet = 3;

		// Stats are copied, _dicStateData is shared, and the three _test levels come from the
		// saved AtkLv, DefLv and SpeedLv.
		PlayerData clone = (PlayerData)data._playerData.Clone();
		Assert.Equal((100f, 12f, 3), (clone._hp, clone._attack, clone._maxSkillShotBullet));
		Assert.Same(data._playerData._dicStateData, clone._dicStateData);
		Assert.Equal((2, 3, 4), (clone._testatklv, clone._testdeflv, clone._testspdlv));
	}
}
