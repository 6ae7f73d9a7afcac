using UnityEngine;

public class PassiveData
{
    public string _id;
    public int _index;
    public string _icon;
    public string _name;
    public string _desc;
    public E.PASSIVETYPE _type;
    public float _amount;
}

public class PassiveEffect
{
    /// <summary>
    /// Every effect starts at zero, so an unset passive adds nothing. _reloadHitDecrease and
    /// _shieldUp are whole numbers; the rest are fractional.
    /// </summary>
    public PassiveEffect()
    {
        _speedUp = 0;            //기력 회복 속도가 n% 빨라집니다.
        _caDmgUp = 0;            //카운터 공격 대미지가 n% 증가 합니다.
        _critUp = 0;     //적에게 공격이 적중할 때, n % 확률로 대미지가 2배가 됩니다.
        _fastSkillMotion = 0;    //카운터 스킬과 강화카운터 스킬의 반응속도가 n% 빨라집니다.
        _jguardTimeIncrease = 0; //저스트 가드 받는 시간이 n초 증가합니다.
        _reloadHitDecrease = 0;  //원 스킬 장전 속도가 더 빨라집니다.
        _spdUpAfterJguard = 0;//저스트 가드 후 캐릭터의 공격 속도가 n% 빨라집니다.
        _totalDefUp = 0;
        _totalDmgUp = 0;
        _totalSkillDmgUp = 0;
        _shieldUp = 0;
    }

    public float _speedUp;
    public float _caDmgUp;
    public float _critUp;
    public float _fastSkillMotion;
    public float _spdUpAfterJguard;
    public int _reloadHitDecrease;
    public float _jguardTimeIncrease;
    public float _totalDefUp;
    public float _totalDmgUp;
    public float _totalSkillDmgUp;
    public int _shieldUp;

}
