using UnityEngine;

/// <summary>
/// The result screen.
/// </summary>
public class GameResultManager : MonoBehaviour
{
	public GameObject _bestMark;

	//베스트 스코어 효과가 끝나면 베스트 마크를 보여준다.
	public void EventBestScoreAnimEnd()
	{
		_bestMark.SetActive(true);
	}
}
