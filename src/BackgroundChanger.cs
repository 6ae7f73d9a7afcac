/*
 * Keeps the sky layer scrolling and switches the sky, backdrop, weather sound and effects to match
 * the current stage slot. Each scene's instance clears Instance when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BackgroundChanger : MonoBehaviour {

	public Sprite[] _useSkyImgs;		//1~4
	public Sprite[] _useBackgroundImgs;	//1~4
	public SpriteRenderer[] _sky;
	public SpriteRenderer _skyBackground;
	public GameObject[] _bgEffect;
	public GameObject _frontSky;

    public float _speed = 0.8f;
    public GameObject _skyObj;

	private static BackgroundChanger _instance = null;

    public static BackgroundChanger Instance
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

    void Start()
    {
        StartCoroutine("SkyMover");
    }

    /// <summary>
    /// moveX tracks the total distance moved left. Once it reaches 31.09, the object is pushed back
    /// by that amount, which returns it to about its starting x.
    /// </summary>
    IEnumerator SkyMover()
    {
        var moveX = 0f;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            var pos = _skyObj.transform.localPosition;
            var delta = -_speed * Time.deltaTime;
            moveX += delta;
            _skyObj.transform.localPosition = new Vector3(pos.x + delta, pos.y, pos.z);

            if(moveX <= -31.09f)
            {
                _skyObj.transform.localPosition = new Vector3(pos.x + -moveX, pos.y, pos.z);
                moveX = 0;
            }
        }

    }

	public void ImageChange(int stage = -1)
	{
		//default기
		if(stage == -1)
		{
			// Waves map to slots 0-3 by wave % 4, and the last _stageSplit index maps to slot 4.
			// With 10 splits, wave 6 gives slot 2 and wave 9 gives slot 4.
			stage = GameManager.Instance._gameWave;
			if(stage > 0)
			{
				if(stage != DataManager.Instance._stageSplit.Count-1)
					stage = stage%4;	
				else
					stage = 4;
			}	
		}

		if( stage == 2 )
		{
			SoundManager.Instance.PlayBGMSFXSound("SFX_rain");
		}
		else
		{
			SoundManager.Instance.StopBGMSFXSound();
		}

		if(stage == 4)
			_frontSky.SetActive(true);
		else
			_frontSky.SetActive(false);

		// The sky and backdrop arrays are indexed by slot, so each needs an entry for every slot
		// in use.
		for(int j = 0; j < _sky.Length; j++)
		{										
			_sky[j].sprite = _useSkyImgs[stage];
		}

		for(int i = 0; i < _bgEffect.Length; i++)
		{
			// Only the effect whose index equals the slot stays active.
			if(stage == i)
				_bgEffect[i].SetActive(true);
				
			else
				_bgEffect[i].SetActive(false);
		}
		_skyBackground.sprite = _useBackgroundImgs[stage];
	}
}
