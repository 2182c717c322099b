using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 声音管理: the one sound player, on the scene-0 object "SoundEffect" that lives across scenes.
/// Music, effects and voices each follow their switch in the settings (PlayerPrefs Player_Music,
/// Player_Effect, Player_Voice through PlayerCache).
/// </summary>
public class SoundEffect : MonoBehaviour
{
	#region 音乐
	public AudioClip SndHallMusic;
	public AudioClip SndRoomMusic;
	public AudioClip SndMatchMusic;
	public AudioClip SndHallNoise;
	#endregion

	#region 界面音效
	public AudioClip SndBtnEffect;
	public AudioClip SndCancelEffect;
	public AudioClip SndGetMoneyEffect;
	public AudioClip SndLevelUpEffect;
	public AudioClip SndeffectMoveChips;
	public AudioClip SndeffectSeal;
	public AudioClip SndeffectComboFail;
	public AudioClip SndFineTuningFeet;
	#endregion

	#region 球桌音效
	public AudioClip SndHitEffect;
	public AudioClip SndSideEffect;
	public AudioClip SndPocketEffect;
	public AudioClip SndCueBallHit;
	public AudioClip SndCountDownEffect;
	public AudioClip SndDingDongEffect;
	public AudioClip SndFoulDingDongEffect;
	public AudioClip SndOfflineEffect;
	public AudioClip SndWinEffect;
	public AudioClip SndLoseEffect;
	public AudioClip SndJeer;
	public AudioClip SndStrongJeer;
	public AudioClip SndWakeApplause;
	public AudioClip SndStrongApplause;
	public AudioClip SndUninterruptedApplause;
	public AudioClip SndUninterAppCheer;
	public AudioClip SndStrongUniterAppCheer;
	#endregion

	#region 语音
	public AudioClip SndGameBegin;
	public AudioClip SndSelfTurn;
	public AudioClip SndRivalTurn;
	public AudioClip SndSelfBeginHit;
	public AudioClip SndRivalBeginHit;
	public AudioClip SndHitSmallBall;
	public AudioClip SndHitBigBall;
	public AudioClip SndFreeBall;
	public AudioClip SndFoulTimeOut;
	public AudioClip SndFoulNoFirstRight;
	public AudioClip SndFoulNoHitSide;
	public AudioClip SndFoulEnterWhite;
	public AudioClip SndFoulEnterEight;
	public AudioClip SndRivalEnterEightWin;
	public AudioClip SndSelfEnterEightLose;
	public AudioClip SndRivalFiveTimeOutWin;
	public AudioClip SndSelfFiveTimeOutLose;
	public AudioClip SndRivalThreeFoulWin;
	public AudioClip SndSelfThreeFoulLose;
	public AudioClip SndManAgain;
	public AudioClip SndWomanAgain;
	public AudioClip SndManExit;
	public AudioClip SndWomanExit;
	/// <summary>
	/// 报球号: index = ball number - 1.
	/// </summary>
	public AudioClip[] SndBallNumbers;
	/// <summary>
	/// 连杆数: index = combo count - 1.
	/// </summary>
	public AudioClip[] SndComboNumbers;
	#endregion

	#region 新手引导语音
	public AudioClip Snd_newhand_welcome;
	public AudioClip Snd_newhand_fastAimLine;
	public AudioClip Snd_newhand_moveAimLine;
	public AudioClip Snd_newhand_smallAdjust;
	public AudioClip Snd_newhand_hitball;
	public AudioClip Snd_newhand_great;
	public AudioClip Snd_newhand_whiteBallSpin;
	public AudioClip Snd_newhand_freeBall;
	public AudioClip Snd_newhand_graduate;
	#endregion

	private static SoundEffect _instance;

	private AudioSource musicSource;
	private float musicVolume = 1f;
	private AudioSource voiceSource;
	private List<AudioSource> effectSources;
	/// <summary>
	/// Sources of the effect groups: an effect of a group stops the one playing before it.
	/// </summary>
	private Dictionary<int, AudioSource> groupSources;
	private int voicePriority;

	public static SoundEffect Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		voiceSource = gameObject.AddComponent<AudioSource>();
		effectSources = new List<AudioSource>();
		groupSources = new Dictionary<int, AudioSource>();
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	#region 开关
	public bool EnabledMusic
	{
		get
		{
			return PlayerCache.SndMusic;
		}
	}

	public bool EnabledEffect
	{
		get
		{
			return PlayerCache.SndEffect;
		}
	}

	public bool EnabledVoice
	{
		get
		{
			return PlayerCache.SndVoice;
		}
	}

	/// <summary>
	/// Turning music off stops it; turning it on starts the last track again.
	/// </summary>
	public static void SetMusic(bool enabled)
	{
		PlayerCache.SndMusic = enabled;
		if (_instance == null)
		{
			return;
		}
		if (enabled)
		{
			_instance.playMusic(_instance.musicSource.clip, _instance.musicVolume);
		}
		else
		{
			_instance.musicSource.Stop();
		}
	}

	public static void SetEffect(bool enabled)
	{
		PlayerCache.SndEffect = enabled;
		if (_instance == null || enabled)
		{
			return;
		}
		foreach (AudioSource source in _instance.effectSources)
		{
			source.Stop();
		}
	}

	public static void SetVoice(bool enabled)
	{
		PlayerCache.SndVoice = enabled;
		if (_instance == null || enabled)
		{
			return;
		}
		_instance.voiceSource.Stop();
	}
	#endregion

	#region 音乐
	public static void PlayHallMusic()
	{
		if (_instance != null)
		{
			_instance.playMusic(_instance.SndHallMusic, 1f);
		}
	}

	public static void PlayRoomMusic(float volume)
	{
		if (_instance != null)
		{
			_instance.playMusic(_instance.SndRoomMusic, volume);
		}
	}

	public static void PlayMatchMusic()
	{
		if (_instance != null)
		{
			_instance.playMusic(_instance.SndMatchMusic, 1f);
		}
	}

	/// <summary>
	/// The crowd of the game halls takes the place of the hall music; false goes back to it.
	/// </summary>
	public static void PlayHallNoise(bool isPlay)
	{
		if (_instance == null)
		{
			return;
		}
		if (isPlay)
		{
			_instance.playMusic(_instance.SndHallNoise, 1f);
		}
		else
		{
			PlayHallMusic();
		}
	}

	private void playMusic(AudioClip clip, float volume)
	{
		// The same track already playing goes on without a restart.
		musicVolume = volume;
		if (musicSource.clip == clip && musicSource.isPlaying)
		{
			musicSource.volume = volume;
			return;
		}
		musicSource.Stop();
		musicSource.clip = clip;
		musicSource.volume = volume;
		if (EnabledMusic && clip != null)
		{
			musicSource.Play();
		}
	}
	#endregion

	#region 音效
	public static void PlayBtnEffect()
	{
		if (_instance != null)
		{
			_instance.PlayEffect(_instance.SndBtnEffect);
		}
	}

	public static void PlayCanelEffect()
	{
		if (_instance != null)
		{
			_instance.PlayEffect(_instance.SndCancelEffect);
		}
	}

	/// <summary>
	/// An effect with a group above 0 stops the last effect of that group first; group 0 effects
	/// overlap freely.
	/// </summary>
	public void PlayEffect(AudioClip clip, float volume = 1f, bool loop = false, int group = 0)
	{
		if (!EnabledEffect || clip == null)
		{
			return;
		}
		AudioSource source = null;
		if (group > 0 && groupSources.ContainsKey(group))
		{
			source = groupSources[group];
			source.Stop();
		}
		if (source == null)
		{
			source = getFreeEffectSource();
		}
		if (group > 0)
		{
			groupSources[group] = source;
		}
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.Play();
	}

	/// <summary>
	/// Stops every source playing the clip, looping ones included.
	/// </summary>
	public void StopSoundEffect(AudioClip clip)
	{
		foreach (AudioSource source in effectSources)
		{
			if (source.clip == clip && source.isPlaying)
			{
				source.Stop();
				source.loop = false;
			}
		}
	}

	/// <summary>
	/// 比赛开赛倒计时: a tick each second, the bell at 0.
	/// </summary>
	public void PlayCountDown(int second)
	{
		PlayEffect(second > 0 ? SndCountDownEffect : SndDingDongEffect);
	}

	private AudioSource getFreeEffectSource()
	{
		foreach (AudioSource source in effectSources)
		{
			if (!source.isPlaying && !groupSources.ContainsValue(source))
			{
				return source;
			}
		}
		AudioSource newSource = gameObject.AddComponent<AudioSource>();
		effectSources.Add(newSource);
		return newSource;
	}
	#endregion

	#region 语音
	/// <summary>
	/// One voice at a time: a voice of at least the priority of the one speaking cuts it off,
	/// a lower one is dropped. The delay is in seconds.
	/// </summary>
	public void PlayVoice(AudioClip clip, int priority = 0, float delay = 0f)
	{
		if (!EnabledVoice || clip == null)
		{
			return;
		}
		if (delay > 0)
		{
			StartCoroutine(delayPlayVoice(clip, priority, delay));
			return;
		}
		if (voiceSource.isPlaying && priority < voicePriority)
		{
			return;
		}
		voicePriority = priority;
		voiceSource.Stop();
		voiceSource.clip = clip;
		voiceSource.Play();
	}

	private IEnumerator delayPlayVoice(AudioClip clip, int priority, float delay)
	{
		yield return new WaitForSeconds(delay);
		PlayVoice(clip, priority, 0f);
	}

	/// <summary>
	/// 报进袋的球号; index = ball number - 1.
	/// </summary>
	public static void PlayNumberEffect(int index)
	{
		if (_instance == null || _instance.SndBallNumbers == null)
		{
			return;
		}
		if (index >= 0 && index < _instance.SndBallNumbers.Length)
		{
			_instance.PlayVoice(_instance.SndBallNumbers[index]);
		}
	}

	/// <summary>
	/// 报连杆数.
	/// </summary>
	public static void PlayComboVoice(int count)
	{
		if (_instance == null || _instance.SndComboNumbers == null)
		{
			return;
		}
		if (count >= 1 && count <= _instance.SndComboNumbers.Length)
		{
			_instance.PlayVoice(_instance.SndComboNumbers[count - 1]);
		}
	}
	#endregion
}
