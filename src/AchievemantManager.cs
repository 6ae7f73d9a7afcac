/*
 * Tracks persistent achievement progress and a rotating set of five daily achievements, and shows
 * a popup when one is reached. Setup must run in order. SetAchievemantManager creates the thirteen
 * per-type queues and loads the counters. SetAchievemantData then sorts the DataManager entries
 * into those queues and the earned lists, builds each type's current target, picks or restores the
 * daily set and starts the countdown. After that, gameplay reports events through
 * CheckArchievemant, which raises the counter, updates matching daily slots and advances a type's
 * queue when its head target is met.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Only one instance survives across scene loads, because any later copy destroys itself in Awake.
/// </summary>
public class AchievemantManager : MonoBehaviour
{	
	private static AchievemantManager _instance = null;
	public static AchievemantManager Instance
	{
		get { return _instance;} 
	}
	
	//애니메이션
	public Animator _popUpAnimator;

	public List<Sprite> _achieveIcon; 

	/// <summary>
	/// Holds one queue per achievement type, indexed by the E.ACHIEVEMANT value. Each queue keeps
	/// that type's unearned entries in data order, and its head is the current target.
	/// </summary>
	public List<List<AchievemantData>> _achieve;
	/// <summary>
	/// Entries that are earned but still awaiting their reward.
	/// </summary>
	public List<AchievemantData> _achieveClear;
	/// <summary>
	/// Entries that are earned and already rewarded.
	/// </summary>
	public List<AchievemantData> _achieveSuccess;

	/// <summary>
	/// Current target per type, or null when that type's queue was empty at the last
	/// SetClearProcess. CheckArchievemant indexes it directly, so it must already hold 13 slots.
	/// </summary>
	public List<AchievemantData> _clear;

	/// <summary>
	/// Holds -1 for a type with no targets left, otherwise 0.
	/// </summary>
	public int[] _achieveProgress;
	/// <summary>
	/// Running counter per type, loaded from DataManager and saved back to it on every change.
	/// </summary>
	public int[] _value;

	public List<AchievemantData> _dailyAchieve;
	/// <summary>
	/// Progress of each of the five daily slots, mirrored in PlayerPrefs as Daily{i}Value.
	/// </summary>
	public int[] _dailyValue;

	public Sprite[] _getSprite;

    public GameObject _everyplayRec;

    //업적 달성했을 경우
    public Text _achieveCompleteText; // 업적 달성 문구
    public Text _achieveCompleteName; // 업적 이름
    public Image _achieveCompleteIcon; // 업적 이미지

    //타이머 
    private IEnumerator timerRutine;

    // 데일리
    public int _hour, _min, _runTime, leftTime;

	void Awake()
	{
		
		if(_instance == null)
		{
			_instance = this;
   			
   			// The timer enumerator is created only once, here, and is started later in SetSorting.
   			timerRutine = UpdateTimer();

		    _achieveClear = new List<AchievemantData>();
		    _achieveSuccess = new List<AchievemantData>();
		    _clear = new List<AchievemantData>();
		    _achieve = new List<List<AchievemantData>>();
            _dailyAchieve = new List<AchievemantData>();

            _value = new int[13];
		    _achieveProgress = new int[13];
            _dailyValue = new int[5];
            DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	//업적 매니저 
	public IEnumerator SetAchievemantManager()
	{
		// The queues must exist before SetSorting fills them. Thirteen matches the sizes of _value
		// and _achieveProgress.
		for(int i=0;i<13;++i)
		{
			List<AchievemantData> data = new List<AchievemantData>();
			_achieve.Add(data);
			_value[i] = DataManager.Instance.GetUserAchieveProgress(i);
		}
		// 리스트에 업적 다 들어있음 
		yield return new WaitForEndOfFrame();
	}

	//데이터 셋팅 
	public IEnumerator SetAchievemantData()
	{
		// Sorting must finish before SetClearProcess reads the queue sizes.
		yield return StartCoroutine(SetSorting());
        yield return StartCoroutine(SetClearProcess());
	}

	//진행률 체크
	public IEnumerator SetClearProcess()
	{
		yield return new WaitForEndOfFrame();
		// Cleared first so that all 13 slots are rebuilt in type order on every call.
		if(_clear.Count>0)
			_clear.Clear();

		int from= 0;
		int to = 0;
		// After step i, from is the total of all queues before i, and to also includes queue i, so
		// the two are equal only when queue i is empty. With counts [2,0,1], step 1 gives from 2
		// and to 2, so type 1 gets -1 and a null target.
		for(int i=0;i<13;++i)
		{
			from += GetProgress(i);
			to += GetProgress(i+1);

			if(from==to)
			{
 				_achieveProgress[i] = -1;
				_clear.Add(null);
			}
			else
			{
				_achieveProgress[i] = 0;
				_clear.Add(GetData(i));
			}
		}
		yield return null;
	}

	//종류에서 가장 가까운 업적 데이터
	public AchievemantData GetData(int index)
	{
		// Returns null for an exhausted type instead of indexing an empty list.
		if(_achieve[index].Count==0)
			return null;
		return _achieve[index][0];
	}	

	public void CheckAchieve(E.ACHIEVEMANT type)
	{
		int index = (int)type;
		// Only the four kill-count types reset their counter to 0 after an achievement is earned,
		// so each of their tiers counts from zero. Other types keep accumulating.
		switch(type)
		{
		case E.ACHIEVEMANT.KILLCOUNTA:
		case E.ACHIEVEMANT.KILLCOUNTB:
		case E.ACHIEVEMANT.KILLCOUNTC:
		case E.ACHIEVEMANT.KILLCOUNTD:
            DataManager.Instance.SetUserAchieveProgress(index, 0);
            _value[index] = 0;
			break;
		}
	}

	//데일리 업적 초기화
	public void ResetDailyAchieve()
	{
		// Restamps the daily period as starting now, so the next GetDailyState measures from this
		// moment.
		PlayerPrefs.SetString("DailyAchieve", DateTime.Now.ToString());
		_runTime = 0;
		SetRandomDailyAchieve();
		if (OnTimeCompletedDelegate != null)
			OnTimeCompletedDelegate();
	}

	//진행률
	public int GetProgress(int toIndex)
	{
		// Returns the size of the queue before toIndex, so a loop that calls it with i+1 adds up
		// queues 0..i. Index 0 yields 0.
		if(toIndex==0)
		return 0;
		return _achieve[toIndex-1].Count;
	}

	//진행률 시작점
	public int GetStart(int toIndex)
	{
		// Adds up the sizes of all queues before toIndex, giving where that type's block would
		// start if the queues were laid end to end. Counts [2,3,1] give GetStart(2) = 5.
		int start = 0;
		for(int i=0;i<toIndex;++i)
		{
			start += GetProgress(i+1);
		}
		return start;
	}

	public int GetProgress(E.ACHIEVEMANT index)
	{
		int toIndex = (int)index;
		if(toIndex==0)
			return 0;
		return _achieve[toIndex-1].Count;
	}

	//데일리 업적 설정
	public void SetRandomDailyAchieve()
	{
		// leftTime is the number of seconds left in the 86400-second daily period.
		leftTime = 86400 - _runTime;
		int[] randomValue = new int[5];
		int dailyCount = 0;
		_dailyAchieve.Clear();

		// Draws indexes and rejects repeats until it has five distinct indexes into the daily
		// data, so the loop needs at least five entries there.
		while(dailyCount < 5)
		{
			bool check = false;
			int randomIndex = UnityEngine.Random.Range(0, DataManager.Instance._dailyAchieveData.Count);

			for(int lc = 0; lc < dailyCount; lc++)
			{
				if(randomIndex == randomValue[lc])
				{
					check = true;
				}
			}
			
			if(!check)
			{
				randomValue[dailyCount] = randomIndex;
			}
			else
			{
				continue;
			}
			
			dailyCount++;
		}

		// Saving the picks and zeroing each slot's progress and reward flag lets SetDailyachieve
		// and later launches restore the same set.
		for(int i=0;i<5;++i)
		{
			PlayerPrefs.SetInt(string.Format("Daily{0}", i), randomValue[i]);
			PlayerPrefs.SetInt(string.Format("Daily{0}Value", i), 0);
			PlayerPrefs.SetInt(string.Format("Daily{0}Reward", i), 0);
		}

		// SetDailyachieve appends without clearing, which is why _dailyAchieve was cleared above.
		SetDailyachieve();
	}

	public void SetDailyachieve()
	{
		leftTime = 86400 - _runTime;
		for(int i=0;i<5;++i)
		{			
			// A missing Daily{i} key falls back to daily entry 0.
			_dailyAchieve.Add(DataManager.Instance._dailyAchieveData[PlayerPrefs.GetInt(string.Format("Daily{0}", i), 0)]);
			_dailyValue[i] = PlayerPrefs.GetInt(string.Format("Daily{0}Value", i), 0);
		}		
	}

	public bool GetDailyState()
	{		
		string getTime = PlayerPrefs.GetString("DailyAchieve", string.Empty);
		// While the stored period start is under 86400 s old, it leaves the elapsed seconds in
		// _runTime and returns true. Otherwise, or when no stamp exists, it starts a new period
		// now and returns false. Abs makes a clock set backwards count as elapsed time.
		if(!string.IsNullOrEmpty(getTime))
		{
			DateTime oldTime = DateTime.Parse(getTime);
			TimeSpan spanTime = DateTime.Now - oldTime;
	        _runTime = Mathf.Abs((int)spanTime.TotalSeconds);

	        if(_runTime < 86400)
	        {
	        	return true;
	        }

	        PlayerPrefs.SetString("DailyAchieve", DateTime.Now.ToString());
	        _runTime = 0;
	        return false;
			
		}
		
		PlayerPrefs.SetString("DailyAchieve", DateTime.Now.ToString());
        _runTime = 0;
        return false;
	}


	 void OnApplicationPause(bool pause)
    {
        // On resume, leftTime is recomputed from the stored stamp instead of relying on the ticks
        // counted so far.
        if (!pause)
        {
        	string getTime = PlayerPrefs.GetString("DailyAchieve", string.Empty);
        	if(!string.IsNullOrEmpty(getTime))
			{
	        	DateTime oldTime = DateTime.Parse(getTime);
				TimeSpan spanTime = DateTime.Now - oldTime;
		        _runTime = Mathf.Abs((int)spanTime.TotalSeconds);
		        leftTime = 86400 - _runTime;
	    	}
    	}
    }

	public IEnumerator ResetAchieve()
	{
		// Reloads the daily set from PlayerPrefs, then rebuilds every list from DataManager's
		// earned and reward flags.
		_dailyAchieve.Clear();
		for(int i=0;i<5;++i)
		{					
			_dailyAchieve.Add(DataManager.Instance._dailyAchieveData[PlayerPrefs.GetInt(string.Format("Daily{0}", i), 0)]);
			_dailyValue[i] = PlayerPrefs.GetInt(string.Format("Daily{0}Value", i), 0);
		}

		_achieveSuccess.Clear();
		_achieveClear.Clear();
		for(int index=0;index < 13;++index)
		{
			_achieve[index].Clear();
		}
			

		// Same split as SetSorting, which leaves out the last entry: earned and rewarded, earned but
		// awaiting reward, or queued under its type in data order.
		for(int i=0;i<DataManager.Instance._achieveData.Count-1;++i)
		{			
			AchievemantData data = DataManager.Instance._achieveData[i];
			if(DataManager.Instance.GetAchieveSuccess(i))
			{
				if(DataManager.Instance.GetRewardState(i))
					_achieveSuccess.Add(data);
				else
					_achieveClear.Add(data);
			}
			else
				_achieve[(int)data._achievetype].Add(data);
		}
		yield return null;
	}

	//데이터 리셋 
	IEnumerator SetSorting()
	{
		// The last entry of _achieveData is left out of sorting. CheckBoss uses its name
		// separately.
		for(int i=0;i<DataManager.Instance._achieveData.Count-1;++i)
		{
			AchievemantData data = DataManager.Instance._achieveData[i];

			if(DataManager.Instance.GetAchieveSuccess(i))
			{
				if(DataManager.Instance.GetRewardState(i))
				{
					_achieveSuccess.Add(data);
				}
				else
				{
					_achieveClear.Add(data);
				}
			}
			else
			{
				Debug.Log(i+"  "+data._achievetype);
				_achieve[(int)data._achievetype].Add(data);
			}
		}
		yield return new WaitForEndOfFrame();

		// An expired or missing period gets a new random daily set, while a current one is
		// restored from PlayerPrefs.
		bool checkDaily = GetDailyState();
		leftTime = 86400 - _runTime;
		if(!checkDaily)
			SetRandomDailyAchieve();
		else
			SetDailyachieve();
		// Starts the enumerator created in Awake, so a second SetSorting call would pass the same
		// enumerator again.
		StartCoroutine(timerRutine);
		yield return null;
	}

    public IEnumerator UpdateTimer()
    {
        while (true)
        {
            yield return StartCoroutine(UtilFuncs.WaitForRealSeconds(1f));
            // Counts down once per real second. For example, leftTime 3725 gives 1 hour and 2
            // minutes.
            leftTime--;
            _hour = leftTime / 3600;
            _min = (leftTime % 3600) / 60;

            if (OnTimeChangedDelegate != null)
                OnTimeChangedDelegate(_hour, _min);

            // At zero a new daily period starts, and SetRandomDailyAchieve puts leftTime back to
            // 86400.
            if (leftTime <= 0)
                ResetDailyAchieve();
        }
    }
    public delegate void OnTimeChanged(int hour, int min);
    public event OnTimeChanged OnTimeChangedDelegate;
    public delegate void OnTimeCompleted();

    public event OnTimeCompleted OnTimeCompletedDelegate;

    public void CheckBoss()
	{
		// The LastBoss key makes this popup show only once, and the popup names the last
		// _achieveData entry.
		if (PlayerPrefs.GetInt("LastBoss", 0) == 0)
		{
			_achieveCompleteText.text = LocalTextData.GetLocalText("TEXT_ACHIEVE_DONE", DataManager.Instance._languageKey);
			_achieveCompleteName.text = LocalTextData.GetLocalText(DataManager.Instance._achieveData[DataManager.Instance._achieveData.Count - 1]._name, DataManager.Instance._languageKey);
			_popUpAnimator.SetTrigger("PlayPopUp");
			PlayerPrefs.SetInt("LastBoss", 1);
		}
	}

	public void CheckDailyAchieve(E.ACHIEVEMANT type, int value = 1)
	{
		// Every slot whose type matches gets the value added and saved. The popup shows only on
		// the first crossing of _succesCount, because it flips Daily{i}Reward from 0 to 1.
		for(int i = 0; i < _dailyAchieve.Count; i++)
		{	
			if(type == _dailyAchieve[i]._achievetype)
			{				
				string key = string.Format("Daily{0}Value", i);
				_dailyValue[i] += value;
				PlayerPrefs.SetInt(key, _dailyValue[i]);
				if(_dailyAchieve[i]._succesCount <= _dailyValue[i])
				{
					if(PlayerPrefs.GetInt(string.Format("Daily{0}Reward", i), 0) == 0)
					{
						PlayerPrefs.SetInt(string.Format("Daily{0}Reward", i), 1);

						_achieveCompleteText.text = LocalTextData.GetLocalText("TEXT_ACHIEVE_DONE", DataManager.Instance._languageKey);
						_achieveCompleteName.text = LocalTextData.GetLocalText(_dailyAchieve[i]._name, DataManager.Instance._languageKey);
						_popUpAnimator.SetTrigger("PlayPopUp");
					}
				}
				
			}
		}
	}

	//업적체크 
	public void CheckArchievemant(E.ACHIEVEMANT type, int value=1)
	{
		int index = (int)type;
		
		// The counter is saved before targets are checked, so progress persists even for types
		// with no target left.
		_value[index]+=value;
        DataManager.Instance.SetUserAchieveProgress(index, _value[index]);
		CheckDailyAchieve(type, value);

		//업적호출 단계별 
		if(_clear[index]==null||GetData(index)==null)
			return;

		// One call can earn only the head target. With target 10 and value 12, the head is earned
		// and removed, and the next tier becomes the target but is not checked until the next
		// call.
		if(_clear[index]._succesCount<=_value[index])
		{
			//업적 달성 
			// 업적에서 제거 
			_achieve[index].RemoveAt(0);
			// Marks the entry earned in DataManager by its _index and moves it to the
			// awaiting-reward list.
			DataManager.Instance.SetAchieveSuccess(_clear[index]._index,true);


			// 업적 클리어 창 업데이트 
			_achieveClear.Add(_clear[index]);
			_achieveCompleteText.text = LocalTextData.GetLocalText("TEXT_ACHIEVE_DONE", DataManager.Instance._languageKey);
			_achieveCompleteName.text = LocalTextData.GetLocalText(_clear[index]._name, DataManager.Instance._languageKey);
			_achieveCompleteIcon.sprite = _achieveIcon[(int)type];
			if (OnAchieveSuccessDelegate != null)
				OnAchieveSuccessDelegate();
			// 뜬 업적의 종류(type)만 확인하면 됨
			CheckAchieve(type);


			//업적 데이터 리프레셍 
			if(GetData(index)==null)
			{
				// With the queue empty, the type is marked finished and the targets are rebuilt.
				// SetClearProcess first waits for the end of the frame, so _clear changes after
				// this returns.
				_achieveProgress[index] = -1;
                StartCoroutine(SetClearProcess());
                _popUpAnimator.SetTrigger("PlayPopUp");
                return;
			}
			
			// Otherwise the next queued entry becomes the type's target.
			_clear[index] = GetData(index);
            _popUpAnimator.SetTrigger("PlayPopUp");
		}
	}

    public delegate void OnAchieveSuccess();

    public event OnAchieveSuccess OnAchieveSuccessDelegate;

}
