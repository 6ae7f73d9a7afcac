/*
 * EventBestMarkOn tells the linked GameResultManager the best-score animation ended, then hides
 * this object.
 */
using UnityEngine;

public class BestMarkEffectEvent : MonoBehaviour
{
    public GameResultManager _resultMgr;
    public void EventBestMarkOn()
    {
        _resultMgr.EventBestScoreAnimEnd();
        gameObject.SetActive(false);
    }
}
