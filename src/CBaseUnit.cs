/*
 * Base MonoBehaviour for a combat unit that drives an Animator through trigger parameters named
 * after unit states. UnitIdle, UnitAttack, UnitDamaged and UnitDead all pass through the virtual
 * PlayerStateChange, which cancels the outgoing state's trigger, fires the new one and records it
 * in _state. StateToKey, IntToState and StringToState convert between the enum, integer codes and
 * animator parameter names. CheckStateRank uses the StateToKey names to look up ranks in
 * DataManager's player state table. _isGuardMode carries over between calls, so a later GUARD
 * request behaves differently while the unit is already guarding.
 */
using UnityEngine;

public class CBaseUnit : MonoBehaviour {

	public Animator _animator;
    public AnimationClip[] _animation;
    
	/// <summary>
	/// Defaults to LEFT, and UnitInit turns a LEFT unit to face Vector3.back.
	/// </summary>
	public E.DIRECTION _direction = E.DIRECTION.LEFT;
    public E.UNITSTATE _state = E.UNITSTATE.IDLE;

    // 지속성 멤버 public
	public float _hp = 0;
	public float _attack = 0;
	public float _guardTime = 0;
	public float _justGuardTime = 0.5f;

    //지속성 멤버 protected
    protected bool _canChangeState = false;
    /// <summary>
    /// Set on entering GUARD. It is cleared on leaving GUARD for any state except COUNT_ATTACK, and
    /// on leaving COUNT_ATTACK.
    /// </summary>
    protected bool _isGuardMode = false;
    protected bool _isActivedCounterAttack = false; // 카운터 스킬을 쓰기 가능
    protected bool _isCounterAttack = false;
    protected bool _isDamaged = false;
    /// <summary>
    /// While false, PlayerStateChange returns false without touching the animator or _state.
    /// </summary>
    protected bool _isLive = true;
    protected bool _isNoDamageMode = false;

    /// <summary>
    /// The int hp is stored as a float. Only LEFT changes the rotation, so a RIGHT unit keeps
    /// whatever rotation its transform already has.
    /// </summary>
    public void UnitInit(int hp, E.DIRECTION direction)
    {
        _hp = hp;
		_direction = direction;

		if (_direction == E.DIRECTION.LEFT)
			transform.rotation = Quaternion.LookRotation(Vector3.back);
	}

    public void UnitIdle()
    {
        PlayerStateChange(E.UNITSTATE.IDLE);
    }

    public void UnitAttack()
    {
        PlayerStateChange(E.UNITSTATE.ATTACK);
    }

    /// <summary>
    /// Requests GUARD, not DAMAGED, so the guard rules in PlayerStateChange apply.
    /// </summary>
    public void UnitDamaged()
    {
        PlayerStateChange(E.UNITSTATE.GUARD);
    }

    public void UnitDead()
    {
        PlayerStateChange(E.UNITSTATE.DEAD);
    }

    //기존 State 변경
	public virtual bool PlayerStateChange(E.UNITSTATE state)
    {
        // Returns true for every request while the unit is live. Example: with _state ATTACK, a
        // GUARD request resets "Attack1", sets "Guard_Bool" and the "Guard" trigger, and stores
        // GUARD. A following COUNT_ATTACK request resets "Guard" and keeps guard mode on. It then
        // sets the "Idle" and "CounterAttack" triggers.
        if (!_isLive)
        {
            return false;
        }
        // Layer 0's current state is read before any trigger changes; it is used only by the
        // repeated-guard check below.
        var animationInfo = _animator.GetCurrentAnimatorStateInfo(0);
        // While already guarding, a GUARD request only replays the Guard clip, and only if layer 0
        // isn't already in it. Triggers, _state and _canChangeState are left untouched.
        if (state == E.UNITSTATE.GUARD && _isGuardMode == true)
        {
            if (animationInfo.IsName("Guard") == false)
            {
                _animator.Play("Guard");
            }
            return true;
        }
            
        // The outgoing state's trigger is reset so a trigger that hasn't been consumed yet can't
        // fire after the new state starts.
        switch (_state)
        {
            case E.UNITSTATE.GUARD:
                _animator.ResetTrigger(StateToKey(_state));
                // Going from guard to counter attack keeps _isGuardMode set; every other exit from
                // GUARD clears it.
                if (state !=  E.UNITSTATE.COUNT_ATTACK)
                {
                    _isGuardMode = false;
                }
                _canChangeState = true;
                break;
            case E.UNITSTATE.COUNT_ATTACK:
                _isGuardMode = false;
                _animator.ResetTrigger(StateToKey(_state));
                break;
            default:
                //강제로 모든 상태를 캔슬
                _animator.ResetTrigger(StateToKey(_state));
                break;
        }
        if(state == E.UNITSTATE.GUARD )
        {
            _isGuardMode = true;
            // GUARD drives both a bool parameter named "Guard_Bool" and the "Guard" trigger.
            _animator.SetBool(StateToKey(state) +"_Bool", true);
            _animator.SetTrigger(StateToKey(state));
        }
        else
        {
            // Every non-guard state fires "Idle" together with its own trigger. For an IDLE
            // request, both calls set the same "Idle" trigger.
            _animator.SetTrigger(StateToKey(E.UNITSTATE.IDLE));
            _animator.SetTrigger(StateToKey(state));
        }

		_state = state;
		// Any state set in the switch above is reset here, so every successful change ends with
		// _canChangeState false.
		_canChangeState = false;
        return true;
    }

    //상태 State의 Key 반환
	public string StateToKey(E.UNITSTATE state)
    {
        // Enum values without a case return null. A null key makes the Dictionary lookups in
        // CheckStateRank throw ArgumentNullException.
        string key = null;
		
        switch (state)
        {
            case E.UNITSTATE.IDLE:
                key = "Idle";
                break;
            case E.UNITSTATE.ATTACK:
                key = "Attack1";
                break;
            case E.UNITSTATE.ATTACK_2:
                key = "Attack2";
                break;
            case E.UNITSTATE.ATTACK_3:
                key = "Attack3";
                break;
            case E.UNITSTATE.GUARD:
                key = "Guard";
                break;
            case E.UNITSTATE.COUNT_ATTACK:
                key = "CounterAttack";
                break;
            case E.UNITSTATE.SATTACK_1:
                key = "SAttack1";
                break;
            case E.UNITSTATE.SATTACK_2:
                key = "SAttack2";
                break;
            case E.UNITSTATE.SATTACK_3:
                key = "SAttack3";
                break;
            case E.UNITSTATE.DAMAGED:
                key = "Damaged";
                break;
            case E.UNITSTATE.DEAD:
                key = "Dead";
                break;
            case E.UNITSTATE.TIME_OUT_DEAD:
                key = "DeadCRPT";
                break;
			case E.UNITSTATE.PREATTACK:
				key = "PreAttack";
				break;
			case E.UNITSTATE.PREATTACK2:
				key = "PreAttack2";
				break;
			case E.UNITSTATE.PREATTACK3:
				key = "PreAttack3";
				break;
			case E.UNITSTATE.STUN:
				key = "Stun";
				break;
			case E.UNITSTATE.ATTACK_4:
				key = "Attack4";
				break;
			case E.UNITSTATE.ATTACK_5:
				key = "Attack5";
				break;
			case E.UNITSTATE.ATTACK_6:
				key = "Attack6";
				break;
			case E.UNITSTATE.ATTACK_7:
				key = "Attack7";
				break;
			case E.UNITSTATE.CRITICAL_1:
				key = "Critical1";
				break;
			case E.UNITSTATE.CRITICAL_2:
				key = "Critical2";
				break;
			case E.UNITSTATE.JUMPUP:
				key = "JumpUp";
				break;
			case E.UNITSTATE.JUMPDOWN:
				key = "JumpDown";
				break;
            case E.UNITSTATE.SKIPACTION:
                key = "SkipAction";
                break;
        }

		return key;
	}

    //상태 Rank 비교
	public int CheckStateRank(E.UNITSTATE fromState, E.UNITSTATE toState)
    {
        // Returns 1 when toState has the higher rank, 0 when the ranks are equal and -1 when it is
        // lower. Example: from rank 2 to rank 5 gives 1. A key missing from _dicStateData throws
        // KeyNotFoundException.
        int retValue;
		int from = DataManager.Instance._playerData._dicStateData[StateToKey(fromState)]._rank;
		int to = DataManager.Instance._playerData._dicStateData[StateToKey(toState)]._rank;

        if (from < to)
            retValue = 1;
        else if (from == to)
            retValue = 0;
        else
            retValue = -1;

        return retValue;
    }

    //상태 int => E.UnitState
	public E.UNITSTATE IntToState(int state)
    {
		// The integer codes don't follow the case order: 6 to 8 map to DAMAGED, DEAD and
		// TIME_OUT_DEAD, 9 to 11 to the SATTACK states, and 23 and 24 to ATTACK_6 and ATTACK_7.
		// Any code outside 0 to 24 returns IDLE.
		E.UNITSTATE ret = E.UNITSTATE.IDLE;

        switch(state)
        {
            case 0:
                ret = E.UNITSTATE.IDLE;
                break;
            case 1:
                ret = E.UNITSTATE.ATTACK;
                break;
            case 2:
                ret = E.UNITSTATE.ATTACK_2;
                break;
            case 3:
                ret = E.UNITSTATE.ATTACK_3;
                break;
            case 4:
                ret = E.UNITSTATE.GUARD;
                break;
            case 5:
                ret = E.UNITSTATE.COUNT_ATTACK;
                break;
            case 9:
                ret = E.UNITSTATE.SATTACK_1;
                break;
            case 10:
                ret = E.UNITSTATE.SATTACK_2;
                break;
            case 11:
                ret = E.UNITSTATE.SATTACK_3;
                break;
            case 6:
                ret = E.UNITSTATE.DAMAGED;
                break;
            case 7:
                ret = E.UNITSTATE.DEAD;
                break;
            case 8:
                ret = E.UNITSTATE.TIME_OUT_DEAD;
                break;
			case 12:
				ret = E.UNITSTATE.PREATTACK;
				break;
			case 13:
				ret = E.UNITSTATE.PREATTACK2;
				break;
			case 14:
				ret = E.UNITSTATE.PREATTACK3;
				break;
			case 15:
				ret = E.UNITSTATE.STUN;
				break;
			case 16:
				ret = E.UNITSTATE.ATTACK_4;
				break;
			case 17:
				ret = E.UNITSTATE.ATTACK_5;
				break;
			case 23:
				ret = E.UNITSTATE.ATTACK_6;
				break;
			case 24:
				ret = E.UNITSTATE.ATTACK_7;
				break;
			case 18:
				ret = E.UNITSTATE.CRITICAL_1;
				break;
			case 19:
				ret = E.UNITSTATE.CRITICAL_2;
				break;
			case 20:
				ret = E.UNITSTATE.JUMPUP;
				break;
			case 21:
				ret = E.UNITSTATE.JUMPDOWN;
				break;
            case 22:
                ret = E.UNITSTATE.SKIPACTION;
                break;
        }

        return ret;
    }
	/// <summary>
	/// This is the reverse of StateToKey. It also accepts the extra alias "Attack" for ATTACK. Null
	/// or unknown strings fall through every case and return IDLE.
	/// </summary>
	public E.UNITSTATE StringToState(string state)
	{
		E.UNITSTATE ret = E.UNITSTATE.IDLE;

		switch(state)
		{
		case "Idle":
			ret = E.UNITSTATE.IDLE;
			break;
		case "Attack":
			ret = E.UNITSTATE.ATTACK;
			break;
		case "Attack1":
			ret = E.UNITSTATE.ATTACK;
			break;
		case "Attack2":
			ret = E.UNITSTATE.ATTACK_2;
			break;
		case "Attack3":
			ret = E.UNITSTATE.ATTACK_3;
			break;
		case "Guard":
			ret = E.UNITSTATE.GUARD;
			break;
		case "CounterAttack":
			ret = E.UNITSTATE.COUNT_ATTACK;
			break;
		case "SAttack1":
			ret = E.UNITSTATE.SATTACK_1;
			break;
		case "SAttack2":
			ret = E.UNITSTATE.SATTACK_2;
			break;
		case "SAttack3":
			ret = E.UNITSTATE.SATTACK_3;
			break;
		case "Damaged":
			ret = E.UNITSTATE.DAMAGED;
			break;
		case "Dead":
			ret = E.UNITSTATE.DEAD;
			break;
		case "DeadCRPT":
			ret = E.UNITSTATE.TIME_OUT_DEAD;
			break;
		case "PreAttack":
			ret = E.UNITSTATE.PREATTACK;
			break;
		case "PreAttack2":
			ret = E.UNITSTATE.PREATTACK2;
			break;
		case "PreAttack3":
			ret = E.UNITSTATE.PREATTACK3;
			break;
		case "Stun":
			ret = E.UNITSTATE.STUN;
			break;
		case "Attack4":
			ret = E.UNITSTATE.ATTACK_4;
			break;
		case "Attack5":
			ret = E.UNITSTATE.ATTACK_5;
			break;
		case "Attack6":
			ret = E.UNITSTATE.ATTACK_6;
			break;
		case "Attack7":
			ret = E.UNITSTATE.ATTACK_7;
			break;
		case "Critical1":
			ret = E.UNITSTATE.CRITICAL_1;
			break;
		case "Critical2":
			ret = E.UNITSTATE.CRITICAL_2;
			break;
		case "JumpUp":
			ret = E.UNITSTATE.JUMPUP;
			break;
		case "JumpDown":
			ret = E.UNITSTATE.JUMPDOWN;
			break;
        case "SkipAction":
            ret = E.UNITSTATE.SKIPACTION;
            break;
        }

		

		return ret;
	}

}
