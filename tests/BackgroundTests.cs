using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BackgroundTests
{
	[Fact]
	public void MoveBGGlidesEveryLayerAndNextStageAndKillEnemyKeepItGoing()
	{
		Scene scene = TestScene.Start();
		List<float> before = new List<float>();
		foreach(BGController layer in scene._bgLayers)
			foreach(BGObject placed in layer._placedObjects)
				before.Add(placed.transform.localPosition.x);

		scene._backgroundManager.MoveBG(0.1f);
		int k = 0;
		foreach(BGController layer in scene._bgLayers)
			foreach(BGObject placed in layer._placedObjects)
				Assert.Equal(before[k++] - 0.1f * layer._moveSpeed, placed.transform.localPosition.x, 4);

		// The ground layer moves at speed 1; its first object starts near the left edge.
		BGController ground = scene._bgLayers[2];
		Transform edge = ground._placedObjects[0].transform;
		edge.localPosition = new Vector3(-2f, 0f, 0f);
		Assert.Equal(0.15f, Glide(scene._backgroundManager.NextStage, ground), 4);
		Assert.True(edge.localPosition.x > 3f);
		Assert.Equal(0.1f, Glide(scene._backgroundManager.KillEnemy, ground), 4);
	}

	// Runs the glide frame by frame; it moves for 0.5 s and its last step is returned.
	static float Glide(System.Action start, BGController ground)
	{
		Transform watched = ground._placedObjects[1].transform;
		start();
		List<float> steps = new List<float>();
		for(int frame = 0; frame < 40; frame++)
		{
			float x = watched.localPosition.x;
			TestScene.Frames(1);
			if(x - watched.localPosition.x > 0f)
				steps.Add(x - watched.localPosition.x);
		}
		Assert.InRange(steps.Count, 29, 31);
		Assert.True(steps[0] < steps[steps.Count - 1]);
		return steps[steps.Count - 1];
	}
}
