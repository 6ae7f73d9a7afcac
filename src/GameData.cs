/*
 * Plain records for stage tuning. StageData bundles stage values with a list of StagePoolData
 * entries, each holding a key, a ratio and a killCP value. StageBalanceData holds regeneration
 * cooldowns and CP values, and StageGoldMonster holds a clear score and a split string.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageGoldMonster
{
    public int _clearScore;
    public string _stageSplit;
}

public class StageBalanceData
{
    public int _initialEnemyRegenCooltime;
    public float _enemyRegenCooltimeDecreaseMult;
    public int _minEnemyRegeonCooltime;
    public float _maxCP;
    public float _hitCP;
    public int _justGuardAttackDamage;
}

public class StagePoolData
{
    public string _key;
    public float _ratio;
    public float _killCP;
}
public class StageData
{
    public string _name;
    public int _clearScore;
    public float _secondCP;
    public float _attackCP;
    public float _enemyHpMult;
    public float _enemyRegenCoolTime;
    /// <summary>
    /// Not initialised here, so it stays null until assigned.
    /// </summary>
    public List<StagePoolData> _stagePoolData;
}
