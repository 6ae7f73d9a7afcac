/*
 * Plain record of global tuning values: ad cooldowns and rates, stage-jump limits and prices,
 * guard damage rates, timing values, and per-level lists for several features.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSettings
{
   public float _adCoolTimeSec_result;

   public int _stageJumpMax;
   /// <summary>
   /// List fields are not initialised here and stay null until assigned.
   /// </summary>
   public List<int> _stageJumpPrice;

   public float _stopMotionTime;
   public float _playerGuardDmgRate;
   public float _enemyGuardDmgRate;

   public float _playerHitInvincibleTime;
   public float _enemyWaitAfterPlayerHit;

   public float _justGuardStopMotionTime;

   public int _goldMonsterAppearRate;

   public int _adRatebuff;
   public int _adRateGoldDouble;
   public int _counterHelperDuration;

   public List<int> _secretHp;
   public List<int> _secretReviveSec;

   public List<int> _ghostReviveSec;

   public List<int> _hellfireHP;
   public List<int> _hellfireHPSecRegen;
   public List<int> _hellfireReviveSec;

   public int _adsShieldCount;

   public float _stageJumpPriceMult;

   public float _energybeamDmgMult;

   public string _finalBossID;
}
