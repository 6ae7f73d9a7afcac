using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Static helpers that send Unity Analytics custom events.
/// </summary>
public class AnalyticsManager
{
	public static void GameOver(string Stage, int Score, string WeaponName, int Coin)
	{
		string customEvent = "GameOver";
		// Weapon names are localized with the fixed "ko_KR" key, so reports use one language
		// whatever the device setting.
		var parameters = new Dictionary<string, object>(){
            { "OverStage", Stage },
            { "OverScore", Score },
            { "WeaponName", LocalTextData.GetLocalText(WeaponName, "ko_KR") },
            { "PlayCoin", Coin },
            { "LevelAtk", DataManager.Instance.PlayerAtkLv },
            { "LevelDef", DataManager.Instance.PlayerDefLv },
            { "LevelSpd", DataManager.Instance.PlayerSpeedLv },
            { "TotalPlay", DataManager.Instance.GetUserAchieveProgress(E.ACHIEVEMANT.PLAYCOUNT) }};

		Analytics.CustomEvent(customEvent, parameters);
	}

	/// <summary>
	/// All three stats send the same "Upgrade" event, told apart by UpgradeType. Any other
	/// STATSTYPE sends nothing.
	/// </summary>
	public static void UpgradeStats(E.STATSTYPE type)
	{
    	switch(type)
    	{
    	case E.STATSTYPE.ATK:
    		
    		string customEvent = "Upgrade";
    		var parameters = new Dictionary<string, object>(){
    			{"UpgradeType", "Attack"},
    			{"UpgradeLevel", DataManager.Instance.PlayerAtkLv}
    		};
    		 Analytics.CustomEvent(customEvent, parameters);
    		break;
    		
    	case E.STATSTYPE.DEF:

    		string customEvent2 = "Upgrade";
    		var parameters2 = new Dictionary<string, object>(){
    			{"UpgradeType", "Defence"},
    			{"UpgradeLevel", DataManager.Instance.PlayerDefLv}
    		};
    		 Analytics.CustomEvent(customEvent2, parameters2);
    		break;
    		
    	case E.STATSTYPE.SPD:

    		string customEvent3 = "Upgrade";
    		var parameters3 = new Dictionary<string, object>(){
    			{"UpgradeType", "Speed"},
    			{"UpgradeLevel", DataManager.Instance.PlayerSpeedLv}
    		};
    		 Analytics.CustomEvent(customEvent3, parameters3);
    		break;
    	}
	}

	public static void WeaponBuy(string name)
	{

		string customEvent = "WeaponBuy";
		// CurrentWeaponCount is the saved GUNUNLOCK achievement progress.
		var parameters = new Dictionary<string, object>(){
            { "WeaponName", LocalTextData.GetLocalText(name, "ko_KR") },
            { "CurrentWeaponCount", DataManager.Instance.GetUserAchieveProgress(E.ACHIEVEMANT.GUNUNLOCK) }};

		Analytics.CustomEvent(customEvent, parameters);
	}

}
