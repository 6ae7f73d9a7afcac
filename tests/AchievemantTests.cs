/*
 * Tests the achievement manager's sorting of entries, tier progress, pop-up, daily slots and daily
 * countdown. Each test builds a scene through TestScene, either fresh with Start or after seeding
 * PlayerPrefs with Clear and Load. It then drives the manager with CheckArchievemant, CheckBoss,
 * ResetAchieve or simulated frames, and reads the manager's fields and the saved prefs back. The
 * pop-up is checked through the stub Animator's "PlayPopUp" trigger, which stays set until a test
 * resets it. StartWithDailies fixes five daily slots and the start of their window, so kept or
 * reset slots and the countdown can be predicted.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievemantTests
{
	// Dailies 3 to 7 (JUSTGUARD 10, COUNTERATTACK 10, SKILLSHOT 5, GOLD 500, UPGRADE 1) saved in a
	// window that began hoursAgo, each slot at value. The time keeps its fraction of a second.
	static Scene StartWithDailies(double hoursAgo, int value = 0)
	{
		// The prefs are written between Clear and Load, so the loaded scene starts from these
		// slots and this window.
		TestScene.Clear();
		PlayerPrefs.SetString("DailyAchieve", DateTime.Now.AddHours(-hoursAgo).ToString("o"));
		for(int i = 0; i < 5; i++)
		{
			// Slot i holds daily index 3 + i, so slot 2 holds index 5, the SKILLSHOT daily with
			// target 5.
			PlayerPrefs.SetInt("Daily" + i, 3 + i);
			PlayerPrefs.SetInt("Daily" + i + "Value", value);
		}
		return TestScene.Load();
	}

	/// <summary>
	/// Saves three states and reloads. An earned entry without Reward lands in _achieveClear, and
	/// earned entries with Reward set land in _achieveSuccess. The rest stay queued per type in
	/// _achieve, and the head of each queue is that type's _clear.
	/// </summary>
	[Fact]
	public void SetUpSortsEntriesBySavedState()
	{
		DataManager data = TestScene.Start()._dataManager;
		data.SetUserAchieveProgress((int)E.ACHIEVEMANT.PLAYCOUNT, 3);
		data.SetAchieveSuccess(0, true);
		foreach(int gun in new int[] { 10, 11 })
		{
			data.SetAchieveSuccess(gun, true);
			GLManager.achievemantTableList[gun]["Reward"] = true;
		}
		GLManager.SaveAchieveData();

		// Tearing everything down and loading again makes the manager sort from the saved prefs
		// and table, not from the live objects.
		EngineLoop.DestroyAll();
		Scene scene = TestScene.Load();
		AchievemantManager manager = scene._achievemantManager;
		var entries = scene._dataManager._achieveData;

		Assert.Equal(3, manager._value[(int)E.ACHIEVEMANT.PLAYCOUNT]);
		Assert.Equal(new[] { entries[0] }, manager._achieveClear);
		Assert.Equal(new[] { entries[10], entries[11] }, manager._achieveSuccess);
		// Entry 0 has left the KILLCOUNTA queue, so entry 1 is both the only queued entry and the
		// current one in _clear[0].
		Assert.Equal(new[] { entries[1] }, manager._achieve[0]);
		Assert.Equal(new[] { entries[2], entries[3] }, manager._achieve[1]);
		Assert.Equal(new[] { entries[18], entries[19] }, manager._achieve[(int)E.ACHIEVEMANT.BOSSKILL]);
		Assert.Same(entries[1], manager._clear[0]);
		Assert.Equal(0, manager._achieveProgress[0]);
		// With entries 10 and 11 rewarded, both of these types are expected to be finished: no
		// current entry and progress -1.
		foreach(E.ACHIEVEMANT done in new[] { E.ACHIEVEMANT.GUNUNLOCK, E.ACHIEVEMANT.COSTUMEUNLOCK })
		{
			Assert.Null(manager._clear[(int)done]);
			Assert.Equal(-1, manager._achieveProgress[(int)done]);
		}
	}

	/// <summary>
	/// KILLCOUNTA's first tier needs 10 (entry 0 in DataTests), so 9 shows nothing and one more
	/// earns it.
	/// </summary>
	[Fact]
	public void ProgressEarnsTiersWithAPopUp()
	{
		Scene scene = StartWithDailies(0);
		AchievemantManager manager = scene._achievemantManager;
		Animator popUp = manager._popUpAnimator;
		// Texts follow the language key; without it the names come out in Korean, as in
		// ADailySlotPopsUpOnce.
		scene._dataManager._languageKey = "en_US";

		manager.CheckArchievemant(E.ACHIEVEMANT.KILLCOUNTA, 9);
		Assert.False(popUp.IsTriggerSet("PlayPopUp"));
		Assert.Equal(9, scene._dataManager.GetUserAchieveProgress(E.ACHIEVEMANT.KILLCOUNTA));

		// With no count the call adds one, taking 9 to 10.
		manager.CheckArchievemant(E.ACHIEVEMANT.KILLCOUNTA);
		Assert.True(popUp.IsTriggerSet("PlayPopUp"));
		Assert.Equal("Achievement complete!", manager._achieveCompleteText.text);
		Assert.Equal("Novice Hunter", manager._achieveCompleteName.text);
		Assert.Same(manager._achieveIcon[0], manager._achieveCompleteIcon.sprite);
		Assert.True(scene._dataManager.GetAchieveSuccess(0));
		Assert.Contains(scene._dataManager._achieveData[0], manager._achieveClear);
		Assert.Same(scene._dataManager._achieveData[1], manager._clear[0]);
		// After a tier, KILLCOUNTA's count goes back to 0, unlike PLAYCOUNT below.
		Assert.Equal(0, manager._value[0]);
		Assert.Equal(0, scene._dataManager.GetUserAchieveProgress(E.ACHIEVEMANT.KILLCOUNTA));

		// PLAYCOUNT keeps counting past its first tier (5) and its last tier (20) ends the type.
		manager.CheckArchievemant(E.ACHIEVEMANT.PLAYCOUNT, 5);
		Assert.Equal("First Steps", manager._achieveCompleteName.text);
		// 5 earned the first tier; 15 more bring the kept total to 20.
		manager.CheckArchievemant(E.ACHIEVEMANT.PLAYCOUNT, 15);
		Assert.Equal("Regular Warrior", manager._achieveCompleteName.text);
		Assert.Equal(20, manager._value[(int)E.ACHIEVEMANT.PLAYCOUNT]);
		Assert.Equal(-1, manager._achieveProgress[(int)E.ACHIEVEMANT.PLAYCOUNT]);
		// The current PLAYCOUNT entry is cleared only after frames run, so two pass before the
		// check.
		TestScene.Frames(2);
		Assert.Null(manager._clear[(int)E.ACHIEVEMANT.PLAYCOUNT]);
		Assert.Same(scene._dataManager._achieveData[1], manager._clear[0]);
	}

	/// <summary>
	/// A fresh start draws five different dailies and saves their indexes as Daily0 to Daily4. A
	/// window begun 10 hours ago keeps its slots with 86400 - 10 * 3600 = 50400 s left. One begun
	/// 25 hours ago is reset: values are zeroed and the window is restamped to now.
	/// </summary>
	[Fact]
	public void DailiesAreDrawnOrKeptByTheirWindow()
	{
		Scene scene = TestScene.Start();
		AchievemantManager manager = scene._achievemantManager;
		Assert.Equal(5, manager._dailyAchieve.Distinct().Count());
		for(int i = 0; i < 5; i++)
			Assert.Same(scene._dataManager._dailyAchieveData[PlayerPrefs.GetInt("Daily" + i)], manager._dailyAchieve[i]);

		scene = StartWithDailies(10, 2);
		Assert.Equal(new[] { 3, 4, 5, 6, 7 }, scene._achievemantManager._dailyAchieve.Select(daily => daily._index));
		Assert.Equal(2, scene._achievemantManager._dailyValue[0]);
		Assert.Equal(50400, scene._achievemantManager.leftTime);

		StartWithDailies(25, 2);
		Assert.Equal(0, PlayerPrefs.GetInt("Daily0Value"));
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("DailyAchieve"))).TotalMinutes < 1);
	}

	/// <summary>
	/// Reaching slot 2's target of 5 shows the pop-up; 3 more count on to 8 but show nothing.
	/// </summary>
	[Fact]
	public void ADailySlotPopsUpOnce()
	{
		AchievemantManager manager = StartWithDailies(0)._achievemantManager;
		manager.CheckArchievemant(E.ACHIEVEMANT.SKILLSHOT, 5);
		Assert.True(manager._popUpAnimator.IsTriggerSet("PlayPopUp"));
		Assert.Equal("정조준", manager._achieveCompleteName.text);

		manager._popUpAnimator.ResetTrigger("PlayPopUp");
		manager.CheckArchievemant(E.ACHIEVEMANT.SKILLSHOT, 3);
		Assert.False(manager._popUpAnimator.IsTriggerSet("PlayPopUp"));
		Assert.Equal(8, PlayerPrefs.GetInt("Daily2Value"));
	}

	/// <summary>
	/// The window starts now, so leftTime starts at 86400 s. 61 frames are just over one simulated
	/// second, one tick down to 86399, reported as 23 h 59 min and encoded here as 2359.
	/// </summary>
	[Fact]
	public void CountdownTicksResetsAndResyncs()
	{
		AchievemantManager manager = StartWithDailies(0, 2)._achievemantManager;
		int changed = 0, completed = 0;
		manager.OnTimeChangedDelegate += (hour, min) => changed = hour * 100 + min;
		manager.OnTimeCompletedDelegate += () => completed++;

		TestScene.Frames(61);
		Assert.Equal(86399, manager.leftTime);
		Assert.Equal(2359, changed);

		// From 1 s the next tick ends the window: completion is raised once, the countdown
		// restarts at 86400 and daily values return to 0.
		manager.leftTime = 1;
		TestScene.Frames(61);
		Assert.Equal(1, completed);
		Assert.Equal(86400, manager.leftTime);
		Assert.Equal(0, PlayerPrefs.GetInt("Daily0Value"));

		// A resume recomputes the countdown from the saved window start: 10 hours ago leaves 50400
		// s.
		PlayerPrefs.SetString("DailyAchieve", DateTime.Now.AddHours(-10).ToString("o"));
		EngineLoop.SendApplicationPause(false);
		Assert.Equal(50400, manager.leftTime);
	}

	[Fact]
	public void ResetAchieveRebuildsFromSavedState()
	{
		Scene scene = StartWithDailies(0);
		AchievemantManager manager = scene._achievemantManager;
		var entries = scene._dataManager._achieveData;
		// With nothing earned it rebuilds the queues as sorted, the last entry still left out.
		var sorted = manager._achieve.Select(queue => queue.ToList()).ToList();
		// The asserts follow StartCoroutine at once, so the rebuild is expected to finish within
		// that call.
		manager.StartCoroutine(manager.ResetAchieve());
		Assert.Equal(sorted, manager._achieve);

		// 10 kills earn entry 0 and entry 2. Only entry 0 gets Reward, and Daily0 now points at
		// daily index 1.
		manager.CheckArchievemant(E.ACHIEVEMANT.KILLCOUNTA, 10);
		manager.CheckArchievemant(E.ACHIEVEMANT.KILLCOUNTB, 10);
		GLManager.achievemantTableList[0]["Reward"] = true;
		PlayerPrefs.SetInt("Daily0", 1);

		manager.StartCoroutine(manager.ResetAchieve());

		Assert.Equal(new[] { entries[0] }, manager._achieveSuccess);
		Assert.Equal(new[] { entries[2] }, manager._achieveClear);
		Assert.Equal(new[] { entries[1] }, manager._achieve[0]);
		Assert.Equal(new[] { entries[3] }, manager._achieve[1]);
		Assert.Equal(new[] { entries[4], entries[5] }, manager._achieve[2]);
		Assert.Same(scene._dataManager._dailyAchieveData[1], manager._dailyAchieve[0]);
		Assert.Equal(5, manager._dailyAchieve.Count);
	}

	/// <summary>
	/// The name and pop-up come from the last achievement entry; a second call shows no pop-up.
	/// </summary>
	[Fact]
	public void CheckBossPopsUpTheLastEntryOnce()
	{
		AchievemantManager manager = TestScene.Start()._achievemantManager;
		manager.CheckBoss();
		Assert.Equal("최후의 승리", manager._achieveCompleteName.text);
		Assert.True(manager._popUpAnimator.IsTriggerSet("PlayPopUp"));

		manager._popUpAnimator.ResetTrigger("PlayPopUp");
		manager.CheckBoss();
		Assert.False(manager._popUpAnimator.IsTriggerSet("PlayPopUp"));
	}

	/// <summary>
	/// The first GUNUNLOCK call earns a tier and raises the event; the second earns none and the
	/// count stays 1.
	/// </summary>
	[Fact]
	public void OnAchieveSuccessIsRaisedOnlyWhenATierIsEarned()
	{
		AchievemantManager manager = TestScene.Start()._achievemantManager;
		int raised = 0;
		manager.OnAchieveSuccessDelegate += () => raised++;

		manager.CheckArchievemant(E.ACHIEVEMANT.GUNUNLOCK);
		Assert.Equal(1, raised);
		manager.CheckArchievemant(E.ACHIEVEMANT.GUNUNLOCK);
		Assert.Equal(1, raised);
	}
}
