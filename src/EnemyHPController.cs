/*
 * Pools EnemyHP bars in a free list and a live list, moving each bar between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyHPController : MonoBehaviour {

    public List<EnemyHP> _deadHP;
    public List<EnemyHP> _liveHP;

    /// <summary>
    /// Takes the first free bar and returns it as the last live entry. It throws if _deadHP is
    /// empty.
    /// </summary>
    public EnemyHP GetDeadHP()
    {
        _liveHP.Add(_deadHP[0]);
        _deadHP.RemoveAt(0);
        return _liveHP[_liveHP.Count - 1];
    }

    public void DeleteHP(EnemyHP deleteObject)
    {
        // The released bar is parked at (10, 0, 0).
        deleteObject.transform.position = new Vector3(10, 0, 0);
        _deadHP.Add(deleteObject);
        _liveHP.Remove(deleteObject);
    }
}
