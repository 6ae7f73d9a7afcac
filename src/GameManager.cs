using UnityEngine;

/// <summary>
/// Holds the current wave and game state, and the boss's head that the camera follows on BOSS_DEAD.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager _instance = null;
	public static GameManager Instance
	{
		get { return _instance; }
	}

	public int _gameWave = 0;
	public E.GAMESTATE _gameState = E.GAMESTATE.READY;

	//보스 머리 위치
	public Transform _bossHead;

	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public Vector3 GetBossHead()
	{
		return _bossHead.position;
	}
}
