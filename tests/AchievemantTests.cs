using UnityEngine;
using Xunit;

public class AchievemantTests
{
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
