/*
 * Upgrade records: an increase amount with passive unlocks by level, and price lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class Passive
{
    public int _unlockLevel;
    public string _passive;

}

public class Upgrade
{
    public float _increaseAmount;
    public List<Passive> _skillUnlock;
}

public class UpgradeData
{
    public Upgrade _data;
}


public class UpgradePrice
{
    public List<int> _data;
}
