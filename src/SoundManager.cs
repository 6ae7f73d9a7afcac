using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the looping background effects, such as the rain of stage 2, on its own AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager _instance = null;
	public static SoundManager Instance
	{
		get { return _instance; }
	}

	public List<AudioClip> _bgmSfxClips;
	public AudioSource _bgmSfxSource;

	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	// A name with no clip plays nothing.
	public void PlayBGMSFXSound(string name)
	{
		for(int i = 0; i < _bgmSfxClips.Count; i++)
		{
			if(_bgmSfxClips[i].name == name)
			{
				_bgmSfxSource.clip = _bgmSfxClips[i];
				_bgmSfxSource.loop = true;
				_bgmSfxSource.Play();
				return;
			}
		}
	}

	public void StopBGMSFXSound()
	{
		_bgmSfxSource.Stop();
	}
}
