/*
 * Plain record for one weapon: IDs, damage, colour array, unlock type, price or purchase code,
 * passive IDs, asset name and hit-effect index.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponData
{
	public string _id;
	public string _name;
	public string _desc;
	public float _damage;
	public float[] _rgb;
	public E.UNLOCKTYPE _type;
	public int _unlockGoldPrice;
	public string _unlockIAPCode;
	public string _unlockid;
	public List<string> _passive;
	public string _assetName;
	public int _hitEffect;
}
