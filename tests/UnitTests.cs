/*
 * Checks the unit state machine in CBaseUnit and the camera shake component. A test subclass
 * exposes a way to end _isLive, and a helper attaches an Animator so state changes can be observed
 * through its triggers, bools and current clip. The tests walk a unit through idle, attack, guard,
 * counter and death. They also check that state codes, key strings and ranks convert consistently.
 * The camera test loads the full scene, sets the game manager's state, then runs frames and
 * inspects the camera's position and orthographic size.
 */
using UnityEngine;
using Xunit;

public class UnitTests
{
	// A unit that a test can kill: nothing in CBaseUnit itself ends _isLive.
	class Unit : CBaseUnit
	{
		public void Kill()
		{
			_isLive = false;
		}
	}

	static Unit NewUnit()
	{
		GameObject gameObject = new GameObject("Unit");
		Unit unit = gameObject.AddComponent<Unit>();
		// The state methods drive this Animator, so without it the trigger assertions have nothing
		// to read.
		unit._animator = gameObject.AddComponent<Animator>();
		return unit;
	}

	[Fact]
	public void StateChangesDriveTheAnimator()
	{
		TestScene.Clear();
		Unit unit = NewUnit();
		Animator animator = unit._animator;
		unit.UnitInit(50, E.DIRECTION.LEFT);
		Assert.Equal(50f, unit._hp);
		// A 180° turn about y has a quaternion y of 1, so facing LEFT rotates the unit half a
		// turn; the check allows four decimals of error.
		Assert.Equal(1f, unit.transform.rotation.y, 4);

		unit.UnitAttack();
		// Attacking sets the Idle trigger as well as Attack1.
		Assert.True(animator.IsTriggerSet("Idle") && animator.IsTriggerSet("Attack1"));
		Assert.Equal(E.UNITSTATE.ATTACK, unit._state);

		unit.UnitDamaged();
		Assert.Equal(E.UNITSTATE.GUARD, unit._state);
		Assert.True(animator.GetBool("Guard_Bool") && animator.IsTriggerSet("Guard"));
		// Entering guard sets Guard_Bool and the Guard trigger, and clears the pending Attack1
		// trigger.
		Assert.False(animator.IsTriggerSet("Attack1"));

		// Holding guard only replays the clip.
		animator.ResetTrigger("Guard");
		Assert.True(unit.PlayerStateChange(E.UNITSTATE.GUARD));
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Guard"));
		// With the trigger reset, the request still returns true and the Guard clip is current,
		// yet no new trigger is set.
		Assert.False(animator.IsTriggerSet("Guard"));

		// A counter keeps guard mode, so a guard request during it changes nothing; an attack drops it.
		unit.PlayerStateChange(E.UNITSTATE.COUNT_ATTACK);
		unit.PlayerStateChange(E.UNITSTATE.GUARD);
		Assert.Equal(E.UNITSTATE.COUNT_ATTACK, unit._state);
		unit.UnitIdle();
		unit.UnitDamaged();
		unit.UnitAttack();
		unit.UnitDamaged();
		// Damage taken from idle and from attack both end in GUARD.
		Assert.Equal(E.UNITSTATE.GUARD, unit._state);

		unit.UnitDead();
		Assert.Equal(E.UNITSTATE.DEAD, unit._state);
		unit.Kill();
		// Once _isLive is false, state changes return false and an attack leaves DEAD unchanged.
		Assert.False(unit.PlayerStateChange(E.UNITSTATE.IDLE));
		unit.UnitAttack();
		Assert.Equal(E.UNITSTATE.DEAD, unit._state);
	}

	[Fact]
	public void StateCodesKeysAndRanksAgree()
	{
		TestScene.Start();
		Unit unit = NewUnit();
		// Codes 0 to 24 each map to the enum value with that number and round-trip through
		// StateToKey and StringToState.
		for(int code = 0; code < 25; code++)
		{
			E.UNITSTATE state = unit.IntToState(code);
			Assert.Equal(code, (int)state);
			Assert.Equal(state, unit.StringToState(unit.StateToKey(state)));
		}
		Assert.Equal(E.UNITSTATE.ATTACK, unit.StringToState("Attack"));
		// An unknown code such as 99 falls back to IDLE.
		Assert.Equal(E.UNITSTATE.IDLE, unit.IntToState(99));

		// Sign convention: IDLE then ATTACK gives 1, two attack states give 0, and GUARD then
		// ATTACK gives -1.
		Assert.Equal(1, unit.CheckStateRank(E.UNITSTATE.IDLE, E.UNITSTATE.ATTACK));
		Assert.Equal(0, unit.CheckStateRank(E.UNITSTATE.ATTACK, E.UNITSTATE.ATTACK_2));
		Assert.Equal(-1, unit.CheckStateRank(E.UNITSTATE.GUARD, E.UNITSTATE.ATTACK));
	}

	[Fact]
	public void CameraShakesByGameState()
	{
		Scene scene = TestScene.Start();
		CameraShake shake = scene._cameraShake;
		Transform camera = shake.camTransform;
		Vector3 origin = camera.localPosition;

		scene._gameManager._gameState = E.GAMESTATE.PLAY;
		shake.shake = 0.1f;
		TestScene.Frames(1);
		// The lower bound proves the camera moved; the offset stays within shakeAmount.
		Assert.InRange(Distance(origin, camera.localPosition), 0.000001f, shake.shakeAmount);
		TestScene.Frames(10);
		// Ten more frames use up a 0.1 shake, and the camera returns exactly to its start.
		Assert.Equal(origin, camera.localPosition);

		scene._gameManager._gameState = E.GAMESTATE.BOSS_APPEAR;
		shake.shake = 1f;
		shake.bossShake = 0.05f;
		shake.bossShakeAmount = 2f;
		TestScene.Frames(1);
		// During a boss appearance the normal shake is zeroed, and bossShake with bossShakeAmount
		// drives the offset instead.
		Assert.Equal(0f, shake.shake);
		Assert.InRange(Distance(origin, camera.localPosition), 0.000001f, 2f);
		TestScene.Frames(5);
		Assert.Equal(origin, camera.localPosition);

		scene._gameManager._gameState = E.GAMESTATE.BOSS_DEAD;
		TestScene.Frames(1);
		// On boss death the camera goes to a fixed point (3, 1.5) and keeps its z.
		Assert.Equal(new Vector3(3f, 1.5f, origin.z), camera.localPosition);

		scene._gameManager._gameState = E.GAMESTATE.TIMEOUT;
		shake._gameOver = true;
		Camera.main.orthographicSize = 2f;
		TestScene.Frames(1);
		Assert.Equal(origin, camera.localPosition);
		// On timeout with _gameOver set, the position resets and the orthographic size is set to
		// 3.6.
		Assert.Equal(3.6f, Camera.main.orthographicSize);
	}

	static float Distance(Vector3 a, Vector3 b)
	{
		// Straight-line distance between the two points.
		return System.MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}
}
