/*
 * Scrolls one background layer's objects to the left and wraps each one back to the right after it
 * leaves view, giving an endless strip. Start gathers the children, InitObject swaps their sprites
 * for the current stage, and BackgroundManager drives MoveObjects.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGController : MonoBehaviour
{
	///////////////////////////////////// PUBLIC VARIABLES //////////////////////////////

	public int _layerLv;
	public List<BGObject> _objects;
	public float _moveSpeed;

	///////////////////////////////////// PRIVATE VARIABLES //////////////////////////////

	public List<BGObject> _placedObjects;

	public GameObject[] _testlist;

	public float _testLastGapMin;
	public float _testLastGapMax;
    private float _testLastPos;

    ///////////////////////////////////// EVENT METHODS //////////////////////////////
    
    void Start () {        
        // GetComponentsInChildren also returns a BGObject on this object itself. _testLastPos ends
        // as the largest starting local x and is later used as the wrap distance.
        var checkingList = gameObject.GetComponentsInChildren<BGObject>();
        if(checkingList != null)
        {
	        for(int i = 0; i < checkingList.Length; i++)
	        {
	        	if(checkingList[i].transform.localPosition.x > _testLastPos)
	       		 _testLastPos = checkingList[i].transform.localPosition.x;
	        	_placedObjects.Add(checkingList[i]);
	        }
        }
	}
	
	///////////////////////////////////// INIT METHODS //////////////////////////////
	//외부에서 호출
	//stageProgress에 따른 이미지 변경
	public void InitObject()
	{
		for(int i = 0; i < _placedObjects.Count; i++)
			_placedObjects[i].InitObject(BackgroundManager.Instance.GetStageSprite(_layerLv, _placedObjects[i].gameObject.name));
	}

	///////////////////////////////////// UTIL METHODS //////////////////////////////
	
	//릴레이키 스테이지 이동
	public void MoveObjects(float pos)
	{		
		// The layer's speed scales the shift: pos 0.1 with _moveSpeed 2 moves each object 0.2 to
		// the left.
		float fixPos = pos*_moveSpeed;
		for(int i = 0; i < _placedObjects.Count; i++)
		{			
			_placedObjects[i].transform.localPosition = new Vector3(_placedObjects[i].transform.localPosition.x - fixPos, 
																	_placedObjects[i].transform.localPosition.y, 
																	_placedObjects[i].transform.localPosition.z);
			// An object counts as off-screen once its x drops below -(0.5 + its width). It then
			// jumps right by _testLastPos plus a random gap between the two limits.
			if(_placedObjects[i].transform.localPosition.x < -(0.5f + _placedObjects[i]._imgSize.x))
			{					
				_placedObjects[i].transform.localPosition = 
					new Vector3(_placedObjects[i].transform.localPosition.x
								+ Random.Range(_testLastGapMin, _testLastGapMax)
								+ _testLastPos, 
								_placedObjects[i].transform.localPosition.y,
								_placedObjects[i].transform.localPosition.z);
			}
		}
	}

}
