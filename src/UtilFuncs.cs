using UnityEngine;
using System.Collections;

public class UtilFuncs
{
	/// <summary>
	/// Waits on the real-time clock, so it is not slowed by Time.timeScale.
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float time)
	{
		float start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}
}
