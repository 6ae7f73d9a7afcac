/// <summary>
/// The game's enums. UNITSTATE is declared in the order of CBaseUnit.IntToState's codes, so
/// (int)state is its code.
/// </summary>
public class E
{
	public enum ACHIEVEMANT
	{
		KILLCOUNTA,
		KILLCOUNTB,
		KILLCOUNTC,
		KILLCOUNTD,
		PLAYCOUNT,
		GUNUNLOCK,
		JUSTGUARD,
		COUNTERATTACK,
		SKILLSHOT,
		BOSSKILL,
		COSTUMEUNLOCK,
		UPGRADE,
		GOLD
	}

	public enum REWARDTYPE
	{
		GOLD
	}

	public enum STATSTYPE
	{
		ATK,
		DEF,
		SPD
	}

	public enum DIRECTION
	{
		LEFT,
		RIGHT
	}

	public enum UNITSTATE
	{
		IDLE,
		ATTACK,
		ATTACK_2,
		ATTACK_3,
		GUARD,
		COUNT_ATTACK,
		DAMAGED,
		DEAD,
		TIME_OUT_DEAD,
		SATTACK_1,
		SATTACK_2,
		SATTACK_3,
		PREATTACK,
		PREATTACK2,
		PREATTACK3,
		STUN,
		ATTACK_4,
		ATTACK_5,
		CRITICAL_1,
		CRITICAL_2,
		JUMPUP,
		JUMPDOWN,
		SKIPACTION,
		ATTACK_6,
		ATTACK_7
	}

	public enum GAMESTATE
	{
		READY,
		PLAY,
		TIMEOUT,
		BOSS_APPEAR,
		BOSS_DEAD
	}

	public enum COSTUMETYPE
	{
	}

	public enum PASSIVETYPE
	{
	}

	public enum UNLOCKTYPE
	{
	}
}
