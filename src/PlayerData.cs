using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// One row per unit state. CBaseUnit looks rows up by animator key, e.g. "Attack1".
/// </summary>
public class PlayerStateData
{
    public string _name;
    public string _animName;
    public int _rank;           // isCanNextSkill인 상태에서 스킬을 입력했을 경우 전 스킬과 현재 입력 스킬중 rank가 높은 스킬로 선택된다. 입력한 스킬이 rank가 높다면 캐릭터는 해당 스킬 애니메이션으로 변경한다.( isCanNextSkill 인 상태에서 계속 입력을 하면 계속 rank를 높여 상태변경 가능 )
    public float _stateOverTime; // 상태 변경에 따른 상태 제한 시간, 상태가 끝나는 시간을 말한다. ( 이 상태가 끝나지 않았을 경우 상태 변경은 불가능하다. )
    public float _stateChangeTime; // 상태가 변경된 후 현재 상태가 Idle로 변한 후 다른 행동(Idle, Move, Attack... )을 취할수 있는 시간을 말한다. ( 가드 풀리는 시간, 공격 종료 시간 등등이 서로 다르다. )
};

public class PlayerData : System.ICloneable
{
    public Dictionary<string, PlayerStateData> _dicStateData; // 플레이어의 모든 상태값을 가지고 있다.
    public E.DIRECTION _direction;

    public float _hp = 0; // 플레이어의 기본 체력값
    public float _justGuardTime = 0.0f;

    public float _attack;
    public float _defence;

    public float _attackRate;       //추가 공격 확률
    public float _critRate;         //크리티컬 확률

    public float _critDmgMult;      //크리티컬 데미지 배율
    public float _counterAttackDmgMult;//카운터 공격 스킬 배율
    public float _superCcounterAttackDmgMult;//강화 카운터 스킬 배율

    public float _attackCP;
    public float _counterAttackCPMult;

    public float _skillShotDmgMult;
    public float _skillShotStunTime;
    public int _skillShotReloadCount;
    public int _maxSkillShotBullet;

    public int _testatklv;
    public int _testspdlv;
    public int _testdeflv;

    /// <summary>
    /// The copy shares _dicStateData with the source, so edits to state rows show in both.
    /// </summary>
    public object Clone()
    {
        return new PlayerData()
        {
            _dicStateData = _dicStateData,
            _direction = _direction,
            _hp = _hp,
            _justGuardTime = _justGuardTime,
            _attack = _attack,
            _defence = _defence,
            _attackRate = _attackRate,
            _critRate = _critRate,
            _critDmgMult = _critDmgMult,
            _counterAttackDmgMult = _counterAttackDmgMult,
            _superCcounterAttackDmgMult = _superCcounterAttackDmgMult,
            _attackCP = _attackCP,
            _counterAttackCPMult = _counterAttackCPMult,
            _skillShotDmgMult = _skillShotDmgMult,
            _skillShotStunTime = _skillShotStunTime,
            _skillShotReloadCount = _skillShotReloadCount,
            _maxSkillShotBullet = _maxSkillShotBullet,
            _testatklv = DataManager.Instance.PlayerAtkLv,
            _testdeflv = DataManager.Instance.PlayerDefLv,
            _testspdlv = DataManager.Instance.PlayerSpeedLv
        };
    }
};
