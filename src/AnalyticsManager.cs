/*
 * Static helpers that send Unity Analytics custom events for game over, stat upgrades and weapon
 * purchases. They read player levels and counters from DataManager at the moment of the call.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AnalyticsManager
{
	public static void GameOver(string Stage, int Score, string WeaponName, int Coin)
	{
		// Weapon names are localized with the fixed ko_KR key, so reported values do not depend on
		// the player's language setting.
		var parameters = new Dictionary<string, object>(){
            { "OverStage", Stage },
            { "OverScore", Score },
            { "WeaponName", LocalTextData.GetLocalText(WeaponName, "ko_KR") },
            { "PlayCoin", Coin },
            { "LevelAtk", DataManager.Instance.PlayerAtkLv },
            { "LevelDef", DataManager.Instance.PlayerDefLv },
            { "LevelSpd", DataManager.Instance.PlayerSpeedLv },
            { "TotalPlay", DataManager.Instance.GetUserAchieveProgress(E.ACHIEVEMANT.PLAYCOUNT) }};

		Analytics.CustomEvent("GameOver", parameters);
	}

	public static void UpgradeStats(E.STATSTYPE type)
	{
    	// Only ATK, DEF and SPD send an event, each carrying the level DataManager holds when
    	// called. Any other type sends nothing.
    	switch(type)
    	{
    	case E.STATSTYPE.ATK:
    		Analytics.CustomEvent("Upgrade", new Dictionary<string, object>(){
    			{"UpgradeType", "Attack"},
    			{"UpgradeLevel", DataManager.Instance.PlayerAtkLv}
    		});
    		break;
    		
    	case E.STATSTYPE.DEF:
    		Analytics.CustomEvent("Upgrade", new Dictionary<string, object>(){
    			{"UpgradeType", "Defence"},
    			{"UpgradeLevel", DataManager.Instance.PlayerDefLv}
    		});
    		break;
    		
    	case E.STATSTYPE.SPD:
    		Analytics.CustomEvent("Upgrade", new Dictionary<string, object>(){
    			{"UpgradeType", "Speed"},
    			{"UpgradeLevel", DataManager.Instance.PlayerSpeedLv}
    		});
    		break;
    	}
	}

	public static void WeaponBuy(string name)
	{
		// The reported weapon count is the GUNUNLOCK achievement counter.
		var parameters = new Dictionary<string, object>(){
            { "WeaponName", LocalTextData.GetLocalText(name, "ko_KR") },
            { "CurrentWeaponCount", DataManager.Instance.GetUserAchieveProgress(E.ACHIEVEMANT.GUNUNLOCK) }};

		Analytics.CustomEvent("WeaponBuy", parameters);
	}

}
