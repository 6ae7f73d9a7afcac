// The host's part: loads the scene and runs five simulated seconds of frames through the stand-in
// engine, then reports the daily challenges and quits. The game's own log shows on the console.
using UnityEngine;
using System.Collections.Generic;

public static class Host
{
	public static void Main()
	{
		Scene scene = Scene.Build();
		for(int frame = 0; frame < 300; frame++)
			EngineLoop.RunFrame();

		List<string> dailies = new List<string>();
		foreach(AchievemantData data in scene._achievemantManager._dailyAchieve)
			dailies.Add(LocalTextData.GetLocalText(data._name, scene._dataManager._languageKey));
		Debug.Log("Daily challenges: " + string.Join(", ", dailies) + " (" + scene._achievemantManager.leftTime + " s left)");
	}
}
