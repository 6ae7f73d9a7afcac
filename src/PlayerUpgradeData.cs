/*
 * Holds attack, speed and defence values, and their levels, in separate classes.
 */
using UnityEngine;

public class PlayerUpgradeTable
{
	public int _atk;
	public float _speed;
	public int _def;
}

public class PlayerUpgradeData
{
	public int _atkLv;
	public int _speedLv;
	public int _defLv;
}
