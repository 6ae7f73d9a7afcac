using UnityEngine;
using System.Linq;

//BGObject는 _objects의 이미지와 BGManager 정보에 의해 설정된다.

//Line, Tile 종류만 해당함.
[System.Serializable]
public class BGObject : MonoBehaviour
{
	///////////////////////////////////// PUBLIC VARIABLES //////////////////////////////

	//보스시 제거
	public int _appearStage;
	//ground 타입 object의 자식
	public GameObject[] _groundChildrenEffect;
	public Vector2 _placePosMin;
    public Vector2 _placePosMax;
	
	///////////////////////////////////// PRIVATE VARIABLES //////////////////////////////
	
	private SpriteRenderer _objectImg;
	public Vector2 _imgSize;
	
	///////////////////////////////////// EVENT METHODS //////////////////////////////

	void Awake()
	{
		// Cached in Awake so that InitObject works before Start.
		_objectImg = GetComponent<SpriteRenderer>();
	}

	void Start()
	{
		// Size in the sprite's local units, used by BGController to detect when the object leaves
		// the screen.
		_imgSize = new Vector2(_objectImg.sprite.bounds.size.x, _objectImg.sprite.bounds.size.y);
	}

	///////////////////////////////////// INIT METHODS //////////////////////////////
	public void InitObject(Sprite image)	//초기화,
	{		
		_objectImg.sprite = image;
		_imgSize = new Vector2(_objectImg.sprite.bounds.size.x, _objectImg.sprite.bounds.size.y);
		// Maps the wave to a scenery set: 0 stays 0, the last split index becomes 4, and any other
		// wave becomes wave % 4. Example: wave 6 gives 2, and wave 8 gives 0.
		int stageNumber = GameManager.Instance._gameWave;
		if(stageNumber > 0)
		{
			if(stageNumber != DataManager.Instance._stageSplit.Count-1)
				stageNumber = stageNumber%4;	
			else
					stageNumber = 4;
		}	
		//보스전 효과
		if(stageNumber == 4	//보스스테이지에서만
			&& gameObject.name.Contains("ground"))			//파괴자식 오브젝트인 ground만
		{		
			//파괴자식들 돌면서 
			string[] stringList = gameObject.name.Split('_');
			if(stringList.Length > 0)
			{
				// Children whose name contains the text after this object's last '_' are shown and
				// the rest hidden. A child named exactly like this object is left as is.
				for(int i = 0; i < _groundChildrenEffect.Length; i++)
				{
					//현재ground의 이름이 아닌경우 (0 false)
					if(_groundChildrenEffect[i].name.CompareTo(gameObject.name) != 0)
					{
						//파괴자식 이름에 stringList의 마지막 값이 들어 있으면 해당 오브젝트를 활성화시킨다
						if(_groundChildrenEffect[i].name.Contains(stringList[stringList.Length - 1]))
							_groundChildrenEffect[i].SetActive(true);
						else
							_groundChildrenEffect[i].SetActive(false);
					}
				}
			}
		}
	}

	public void InitObject(Sprite image, float posX)	//초기화,
	{
		// A null sprite leaves the object unchanged.
		if(image == null)
			return;
			
		_objectImg.sprite = image;
		_imgSize = new Vector2(_objectImg.sprite.bounds.size.x, _objectImg.sprite.bounds.size.y);
		// The y offset adds to the current y, so repeated calls accumulate it. z is always reset
		// to 0.
		transform.localPosition = new Vector3(posX + Random.Range(_placePosMin.x, _placePosMax.x),
												transform.localPosition.y + Random.Range(_placePosMin.y, _placePosMax.y),
												0f);
	}
}
