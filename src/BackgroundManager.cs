/*
 * Supplies stage-specific sprites to the background layers and scrolls those layers. _images holds
 * one StageBackground per stage slot. GetStageSprite maps the current wave to a slot and picks a
 * sprite for a layer level, either by name or at random. At Start, every BGController in _bgLayers
 * re-skins its objects through this lookup, and NextStage and KillEnemy shift all layers over half
 * a second through MoveBG.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Holds one stage slot's sprites. Layer levels 0, 1, 3, 4, 5, 6 and 7 use _lv1, _lv2, _lv3, _lv4,
/// _lv5, _lv6 and _lv7 in that order, level 2 uses the tiles and level 8 uses the sky.
/// </summary>
[System.Serializable]
public class StageBackground
{
	///////////////////////////////////// PUBLIC VARIABLES //////////////////////////////
	
	public Sprite[] _lv1Sprite;
	public Sprite[] _lv2Sprite;
	public Sprite[] _tileSprite;
	public Sprite[] _lv3Sprite;
	public Sprite[] _lv4Sprite;
	public Sprite[] _lv5Sprite;
	public Sprite[] _lv6Sprite;
	public Sprite[] _lv7Sprite;

	//sky
	public Sprite[] _sky;
}

public class BackgroundManager : MonoBehaviour
{
	/// <summary>
	/// Unlike the achievement manager, this instance is not kept across scene loads and clears
	/// Instance when destroyed.
	/// </summary>
	private static BackgroundManager _instance = null;

	public static BackgroundManager Instance
	{
		get { return _instance; }
	}
	
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void OnDestroy()
	{
		_instance = null;
	}

	///////////////////////////////////// PUBLIC VARIABLES //////////////////////////////
	
	//이미지
	public List<StageBackground> _images;
	public List<BGController> _bgLayers;
	
	/// <summary>
	/// Finds the sprite with an exactly matching name in the layer's array for the current slot. A
	/// miss returns null, except on layer 2, which falls back to the first tile. Layer 5 always
	/// returns null here.
	/// </summary>
	public Sprite GetStageSprite(int layerLv, string name)	//stageProgress
	{
		int stageNumber = GameManager.Instance._gameWave;
		// Wave 0 stays 0, the last _stageSplit index becomes 4, and any other wave becomes wave %
		// 4.
		if(stageNumber > 0)
		{
			if(stageNumber != DataManager.Instance._stageSplit.Count-1)
				stageNumber = stageNumber%4;	
			else
					stageNumber = 4;
		}
       
		switch(layerLv)
		{
			case 0:
			{		
				for(int i = 0; i < _images[stageNumber]._lv1Sprite.Length; i++)
				{
					if(_images[stageNumber]._lv1Sprite[i].name.CompareTo(name) == 0)
					{
						return _images[stageNumber]._lv1Sprite[i];
					}
				}
				break;
			}
			case 1:
			{
				for(int i = 0; i < _images[stageNumber]._lv2Sprite.Length; i++)
				{
					if(_images[stageNumber]._lv2Sprite[i].name.CompareTo(name) == 0)
					{
						return _images[stageNumber]._lv2Sprite[i];
					}
				}	
				break;
			}
			case 2:		//ground
			{
				for(int i = 0; i < _images[stageNumber]._tileSprite.Length; i++)
				{
					if(_images[stageNumber]._tileSprite[i].name.CompareTo(name) == 0)
					{
						return _images[stageNumber]._tileSprite[i];
					}
				}
				return _images[stageNumber]._tileSprite[0];
			}
			case 3:
			{
				for(int i = 0; i < _images[stageNumber]._lv3Sprite.Length; i++)
				{
					if(_images[stageNumber]._lv3Sprite[i].name.CompareTo(name) == 0)
					{
						return _images[stageNumber]._lv3Sprite[i];
					}
				}	
				break;
			}
			case 4:
			{
				for(int i = 0; i < _images[stageNumber]._lv4Sprite.Length; i++)
				{
					if(_images[stageNumber]._lv4Sprite[i].name.CompareTo(name) == 0)
					{
						return _images[stageNumber]._lv4Sprite[i];
					}
				}	
				break;
			}
			case 5:		//gateway- 없음
			{
				return null;
			}
			case 6:		
			{
				for(int i = 0; i < _images[stageNumber]._lv6Sprite.Length; i++)
				{
					if(_images[stageNumber]._lv6Sprite[i].name.CompareTo(name) == 0)
					{
						return _images[stageNumber]._lv6Sprite[i];
					}
				}
				break;
			}
			case 7:		
			{
				for(int i = 0; i < _images[stageNumber]._lv7Sprite.Length; i++)
				{
					if(_images[stageNumber]._lv7Sprite[i].name.CompareTo(name) == 0)
					{
						return _images[stageNumber]._lv7Sprite[i];
					}
				}
				break;
			}
			case 8:		
			{
				for(int i = 0; i < _images[stageNumber]._sky.Length; i++)
				{
					if(_images[stageNumber]._sky[i].name.CompareTo(name) == 0)
					{
						return _images[stageNumber]._sky[i];
					}
				}
				break;
			}
			default:
			{ 	
				return null;
			}
		}
		return null;
	}

	/// <summary>
	/// Picks a random sprite from the layer's array for the current slot. Only layer 5 checks for
	/// an empty array and returns null; every other layer needs at least one sprite.
	/// </summary>
	public Sprite GetStageSprite(int layerLv)	//stageProgress
	{
		int stageNumber = GameManager.Instance._gameWave;
		if(stageNumber > 0)
		{
			if(stageNumber != DataManager.Instance._stageSplit.Count-1)
				stageNumber = stageNumber%4;	
			else
					stageNumber = 4;
		}

		switch(layerLv)
		{
			case 0:
			{								
				return _images[stageNumber]._lv1Sprite[UnityEngine.Random.Range(0, _images[stageNumber]._lv1Sprite.Length)];	
			}
			case 1:
			{				
				return _images[stageNumber]._lv2Sprite[UnityEngine.Random.Range(0, _images[stageNumber]._lv2Sprite.Length)];
			}
			case 2:		//ground
			{				
				return _images[stageNumber]._tileSprite[UnityEngine.Random.Range(0, _images[stageNumber]._tileSprite.Length)];	
			}
			case 3:
			{				
				return _images[stageNumber]._lv3Sprite[UnityEngine.Random.Range(0, _images[stageNumber]._lv3Sprite.Length)];	
			}
			case 4:
			{				
				return _images[stageNumber]._lv4Sprite[UnityEngine.Random.Range(0, _images[stageNumber]._lv4Sprite.Length)];	
			}
			case 5:		//gateway- 없음
			{
				if(_images[stageNumber]._lv5Sprite.Length > 0)
					return _images[stageNumber]._lv5Sprite[UnityEngine.Random.Range(0, _images[stageNumber]._lv5Sprite.Length)];		
				else
					return null;		
			}
			case 6:		
			{				
				return _images[stageNumber]._lv6Sprite[UnityEngine.Random.Range(0, _images[stageNumber]._lv6Sprite.Length)];			
			}
			case 7:		
			{				
				return _images[stageNumber]._lv7Sprite[UnityEngine.Random.Range(0, _images[stageNumber]._lv7Sprite.Length)];			
			}
			case 8:		
			{				
				return _images[stageNumber]._sky[UnityEngine.Random.Range(0, _images[stageNumber]._sky.Length)];			
			}
			default:		
			{ 	
				return null;
			}
		}
	}
	
	///////////////////////////////////// EVENT METHODS //////////////////////////////
	
	void Start ()
	{
		// Re-skins all layers once, for the wave that is current when this object starts.
		SettingBackground();
	}
	
	///////////////////////////////////// BG METHODS //////////////////////////////
	
	//------------------ BACKGROUND -------------------------//

	//배경이미지 설정하기
	public void SettingBackground() //stageProgress
	{
		for(int i = 0; i < _bgLayers.Count; i++)
		{
			_bgLayers[i].InitObject();
		}
	}
	//next stage
	public void NextStage()
	{
		StartCoroutine("MoveToStage");
	}	
	
	IEnumerator MoveToStage()
	{				
		float time = 0.5f;
		float startTime = Time.time;
		
		while(true)
		{
			//startTime을 기준으로 현재까지 어느정도 짤렸나
			float fade = (Time.time - startTime) / time;
			//현재위치이동
			float newX = Mathf.Lerp(0f, 0.15f, fade);
			
			// Each frame passes the lerped value itself rather than the change since the last
			// frame, and MoveObjects subtracts it again every time. The total shift therefore adds
			// up over all frames in the half second; at fade 0.5 the frame passes 0.075.
			MoveBG(newX);
			
			//완료체크
			if(fade >= 1f)
				break;
			
			yield return new WaitForEndOfFrame();
		}
		
	}
	//적을 잡아서 살금살금 이동하기
	public void KillEnemy()	{
		StartCoroutine("MoveTo");
	}	
	
	//릴레이 이동
	IEnumerator MoveTo()
	{				
		float time = 0.5f;
		float startTime = Time.time;
		
		while(true)
		{
			float fade = (Time.time - startTime) / time;
			// Works like MoveToStage, but the per-frame value peaks at 0.1 instead of 0.15.
			float newX = Mathf.Lerp(0f, 0.1f, fade);
			MoveBG(newX);
			
			if(fade >= 1f)
				break;
			
			yield return new WaitForEndOfFrame();
		}	
	}

	//------------------ LAYER MOVE -------------------------//
	
	public void MoveBG(float posX)
	{
		// Every layer receives the same value, and each scales it by its own _moveSpeed.
		for(int i = 0; i < _bgLayers.Count; i++)
			_bgLayers[i].MoveObjects(posX);
	}
}
