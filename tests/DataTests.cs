using System;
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
		Assert.Equal("NO_SUCH_KEY", LocalTextData.GetLocalText("NO_SUCH_KEY", "ko_KR"));
		Assert.Equal("TEXT_ACHIEVE_DONE", LocalTextData.GetLocalText("TEXT_ACHIEVE_DONE", "fr_FR"));
	}

	[Fact]
	public void DebugOutputGridLogsTheCells()
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			CSVReader.DebugOutputGrid(CSVReader.SplitCsvGrid("a,b\nc,d"));
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal("a|b|\nc|d|\n" + Environment.NewLine, log.ToString());
	}
}
