/*
 * Data records for enemies. EnemyData holds one enemy's stats, with defaults set in its
 * constructor. Sequence is one step with a state name, a time, a time range and a split flag, and
 * EnemySeqData holds a list of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyData
{
    /// <summary>
    /// Strings start empty rather than null, numbers start at zero and the direction starts as
    /// RIGHT.
    /// </summary>
    public EnemyData()
    {
        _name = string.Empty;
        _hp = 0;
        _attack = 0;
        _animatorIndex = 0;
        _direction = E.DIRECTION.RIGHT;
        _killCP = 0;
        _appearWaitingTime = 0;
        _command = string.Empty;
        _aiSeq = string.Empty;
        _minGold = 0;
        _maxGold = 0;
        _color = string.Empty;
    }

    public string _name;
    public float _hp;
    public int _attack;
    public int _animatorIndex;
    public E.DIRECTION _direction;
    public float _killCP;
    public float _appearWaitingTime;
    public string _command;
    public string _aiSeq;
    public int _minGold;
    public int _maxGold;
    public string _color;
}

public class Sequence
{
	public string _stateName;
	public float _stateTime;
	public float _stateTime_range;
	public bool _seqSplit;
}

public class EnemySeqData
{
	/// <summary>
	/// Not initialised here, so it stays null until something assigns it.
	/// </summary>
	public List<Sequence> _seq;
}
