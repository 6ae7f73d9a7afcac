/*
 * Tests the scrolling background: BackgroundManager moving each BGController layer's placed
 * BGObjects, the sprite set chosen per wave, and BackgroundChanger's sky, effects and rain loop.
 * The Glide helper starts a timed move, runs frames one at a time, and measures how far a watched
 * object steps each frame. Positions are compared with tolerances, since each move is a float
 * product of speed and frame time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BackgroundTests
{
	/// <summary>
	/// MoveBG(d) moves each placed object left by d times its layer's _moveSpeed, checked to four
	/// decimals.
	/// </summary>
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
		// The glide moves objects left, yet this one ends beyond x = 3, so it was moved back to
		// the right.
		edge.localPosition = new Vector3(-2f, 0f, 0f);
		Assert.Equal(0.15f, Glide(scene._backgroundManager.NextStage, ground), 4);
		Assert.True(edge.localPosition.x > 3f);
		Assert.Equal(0.1f, Glide(scene._backgroundManager.KillEnemy, ground), 4);
	}

	// Runs the glide frame by frame; it moves for 0.5 s and its last step is returned.
	static float Glide(System.Action start, BGController ground)
	{
		// Object 1 is watched because the test moved object 0 by hand.
		Transform watched = ground._placedObjects[1].transform;
		start();
		List<float> steps = new List<float>();
		// 40 frames cover the 0.5 s glide, which is 30 frames at 1/60 s, hence 29 to 31 moving
		// frames. The steps grow, so the glide speeds up towards its last step.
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

	[Fact]
	public void PlacedObjectsTakeTheSpriteOfTheWavesSet()
	{
		Scene scene = TestScene.Start();
		BackgroundManager manager = scene._backgroundManager;
		// Each pair is a wave and the _images index it should use: wave 0 uses set 0, wave 5 set
		// 1, wave 16 set 4.
		foreach(int[] waveSet in new[] { new[] { 0, 0 }, new[] { 5, 1 }, new[] { 16, 4 } })
		{
			scene._gameManager._gameWave = waveSet[0];
			manager.SettingBackground();
			StageBackground set = manager._images[waveSet[1]];
			foreach(BGController layer in scene._bgLayers)
			{
				// _layerLv 0, 1 and 2 pick the lv1, lv2 and tile sprites, and each object's sprite
				// is matched by the object's own name.
				Sprite[] sprites = new[] { set._lv1Sprite, set._lv2Sprite, set._tileSprite }[layer._layerLv];
				foreach(BGObject placed in layer._placedObjects)
					Assert.Same(sprites.Single(sprite => sprite.name == placed.name), placed.GetComponent<SpriteRenderer>().sprite);
			}
		}
		// The boss wave, 16, showed each ground object's own effect child.
		Assert.Equal(new[] { false, true }, scene._bgLayers[2]._placedObjects[1]._groundChildrenEffect.Select(effect => effect.activeSelf));
		// After wave 16, an unknown tile name on layer 2 falls back to the set's first tile, while
		// layer 5 gives null with or without a name.
		Assert.Same(manager._images[4]._tileSprite[0], manager.GetStageSprite(2, "no_such_tile"));
		Assert.Null(manager.GetStageSprite(5, "gate"));
		Assert.Null(manager.GetStageSprite(5));

		BGObject first = scene._bgLayers[0]._placedObjects[0];
		Sprite sprite = first.GetComponent<SpriteRenderer>().sprite;
		Vector3 position = first.transform.localPosition;
		// A null sprite leaves both the sprite and the position as they were.
		first.InitObject(null, 3f);
		Assert.Same(sprite, first.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(position, first.transform.localPosition);
	}

	[Fact]
	public void ImageChangeSetsTheStagesLookAndTheSkyLoops()
	{
		Scene scene = TestScene.Start();
		BackgroundChanger changer = scene._backgroundChanger;
		AudioSource rain = scene._soundManager._bgmSfxSource;

		// Index 2 starts the looping rain sound and shows only effect 2; index 4 stops the rain
		// and shows the front sky.
		changer.ImageChange(2);
		Assert.True(rain.isPlaying && rain.loop);
		Assert.Equal("SFX_rain", rain.clip.name);
		Assert.All(changer._sky, sky => Assert.Same(changer._useSkyImgs[2], sky.sprite));
		Assert.Same(changer._useBackgroundImgs[2], changer._skyBackground.sprite);
		Assert.Equal(new[] { false, false, true, false, false }, changer._bgEffect.Select(effect => effect.activeSelf));
		Assert.False(changer._frontSky.activeSelf);

		changer.ImageChange(4);
		Assert.False(rain.isPlaying);
		Assert.True(changer._frontSky.activeSelf);
		scene._gameManager._gameWave = 5;
		// With no index the wave picks the look: wave 5 gives index 1, as with the sprite sets
		// above.
		changer.ImageChange();
		Assert.Same(changer._useBackgroundImgs[1], changer._skyBackground.sprite);
		Assert.False(changer._frontSky.activeSelf);

		// At 6 units a second the sky moves 0.1 a frame; after 31.09 units it jumps back.
		changer._speed = 6f;
		Transform sky = changer._skyObj.transform;
		float start = sky.localPosition.x, lowest = start;
		// 320 frames move the sky 32 units, enough for one jump back: the lowest point is about
		// 31.1 below start, and the sky ends about 0.9 below it.
		for(int frame = 0; frame < 320; frame++)
		{
			TestScene.Frames(1);
			lowest = Math.Min(lowest, sky.localPosition.x);
		}
		Assert.InRange(start - lowest, 31.0f, 31.2f);
		Assert.InRange(sky.localPosition.x, start - 1.5f, start);
	}
}
