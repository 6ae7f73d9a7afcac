/*
 * Checks small event-driven components: a cool-time label, analytics event payloads, animation-end
 * callbacks and the enemy HP bar pool. Most tests only call Clear for an empty engine. The
 * analytics test calls Start instead, because its payloads read save data and achievement progress
 * from the loaded scene's managers. Each test builds bare GameObjects, wires the fields the
 * component reads by hand, then asserts on the resulting text, parameters, active flags or list
 * membership.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class EventTests
{
	[Fact]
	public void AdsCoolTimePadsToTwoDigits()
	{
		TestScene.Clear();
		GameObject label = new GameObject("CoolTime");
		AdsCoolTime coolTime = label.AddComponent<AdsCoolTime>();
		coolTime._text = label.AddComponent<Text>();
		// Single-digit minutes and seconds are zero-padded, so 3 and 7 give "03:07"; two-digit
		// values pass through unchanged.
		coolTime.TimerRun(3, 7);
		Assert.Equal("03:07", coolTime._text.text);
		coolTime.TimerRun(12, 45);
		Assert.Equal("12:45", coolTime._text.text);
	}

	[Fact]
	public void AnalyticsEventsCarryTheirParameters()
	{
		Scene scene = TestScene.Start();
		scene._dataManager._languageKey = "en_US";
		// GameOver reads upgrade levels from the first save table, so these values become
		// LevelAtk, LevelDef and LevelSpd in its payload.
		GLManager.saveDataTableList[0]["AtkLv"] = 3;
		GLManager.saveDataTableList[0]["DefLv"] = 2;
		GLManager.saveDataTableList[0]["SpeedLv"] = 4;
		// PLAYCOUNT progress is reported as TotalPlay, and GUNUNLOCK progress later becomes
		// CurrentWeaponCount in the WeaponBuy event.
		scene._dataManager.SetUserAchieveProgress((int)E.ACHIEVEMANT.PLAYCOUNT, 9);
		scene._dataManager.SetUserAchieveProgress((int)E.ACHIEVEMANT.GUNUNLOCK, 2);

		AnalyticsManager.GameOver("STAGE_3", 1200, "WEAPON_PISTOL", 50);
		AnalyticsManager.UpgradeStats(E.STATSTYPE.ATK);
		AnalyticsManager.UpgradeStats(E.STATSTYPE.DEF);
		AnalyticsManager.UpgradeStats(E.STATSTYPE.SPD);
		AnalyticsManager.WeaponBuy("WEAPON_SHOTGUN");

		var sent = Analytics.SentEvents;
		// Events are recorded in send order, and each upgrade call sends its own "Upgrade" event.
		Assert.Equal(new[] { "GameOver", "Upgrade", "Upgrade", "Upgrade", "WeaponBuy" }, sent.ConvertAll(sentEvent => sentEvent.Key));
		// Weapon keys passed in are reported as display names, not as the WEAPON_ key strings.
		Assert.Equal(new Dictionary<string, object> {
			{ "OverStage", "STAGE_3" }, { "OverScore", 1200 }, { "WeaponName", "권총" }, { "PlayCoin", 50 },
			{ "LevelAtk", 3 }, { "LevelDef", 2 }, { "LevelSpd", 4 }, { "TotalPlay", 9 } }, sent[0].Value);
		Assert.Equal(new Dictionary<string, object> { { "UpgradeType", "Attack" }, { "UpgradeLevel", 3 } }, sent[1].Value);
		Assert.Equal(new Dictionary<string, object> { { "UpgradeType", "Defence" }, { "UpgradeLevel", 2 } }, sent[2].Value);
		Assert.Equal(new Dictionary<string, object> { { "UpgradeType", "Speed" }, { "UpgradeLevel", 4 } }, sent[3].Value);
		Assert.Equal(new Dictionary<string, object> { { "WeaponName", "샷건" }, { "CurrentWeaponCount", 2 } }, sent[4].Value);
	}

	[Fact]
	public void AnimationEndEventsDestroyOrHide()
	{
		TestScene.Clear();
		GameObject effect = new GameObject("Effect");
		effect.AddComponent<AnimationEndEvent>().AnimationEndDestroy();
		// Unity's overloaded equality reports a destroyed object as null, so this confirms the
		// destroy went through.
		Assert.True(effect == null);

		GameObject hit = new GameObject("Hit");
		hit.AddComponent<AnimationEndEvent>().AnimationEndActiveFalse();
		Assert.False(hit.activeSelf);

		GameResultManager result = new GameObject("Result").AddComponent<GameResultManager>();
		result._bestMark = new GameObject("BestMark");
		result._bestMark.SetActive(false);
		GameObject markEffect = new GameObject("BestMarkEffect");
		BestMarkEffectEvent bestMarkEvent = markEffect.AddComponent<BestMarkEffectEvent>();
		bestMarkEvent._resultMgr = result;
		// Turning the mark on also deactivates the effect object that raised the event.
		bestMarkEvent.EventBestMarkOn();
		Assert.True(result._bestMark.activeSelf);
		Assert.False(markEffect.activeSelf);
	}

	[Fact]
	public void EnemyHPBarsClampAndMoveBetweenPoolAndLive()
	{
		TestScene.Clear();
		EnemyHPController controller = new GameObject("EnemyHP").AddComponent<EnemyHPController>();
		for(int i = 0; i < 2; i++)
		{
			GameObject bar = new GameObject("Bar" + i);
			EnemyHP hp = bar.AddComponent<EnemyHP>();
			hp._hp = bar.transform;
			controller._deadHP.Add(hp);
		}
		EnemyHP first = controller._deadHP[0];
		first._amount = 1.4f;
		// Assigned amounts are clamped to the 0 to 1 range: 1.4 reads back as 1 and -0.2 as 0.
		Assert.Equal(1f, first._amount);
		first._amount = -0.2f;
		Assert.Equal(0f, first._amount);
		first._amount = 0.25f;
		// The amount drives only the bar's x scale; y stays 1 and z stays 0.
		Assert.Equal(new Vector3(0.25f, 1f, 0f), first._hp.localScale);

		// Taking a bar removes it from the dead pool and adds it to the live list, leaving one
		// pooled bar.
		Assert.Same(first, controller.GetDeadHP());
		Assert.Equal(new[] { first }, controller._liveHP);
		Assert.Single(controller._deadHP);
		controller.DeleteHP(first);
		Assert.Empty(controller._liveHP);
		// A returned bar is appended after the remaining pooled bar, so it lands at index 1.
		Assert.Same(first, controller._deadHP[1]);
		// Deleted bars are parked at (10, 0, 0).
		Assert.Equal(new Vector3(10f, 0f, 0f), first.transform.position);
	}
}
