/*
 * Central audio player. Awake loads the effect and music volumes and the on/off flags from
 * PlayerPrefs. Each play method checks its flag first and then scales its volume by effectValue or
 * musicValue. Start builds the table of fifteen ball pocket sounds and keeps this object alive
 * across scene loads. The setters write each change to PlayerPrefs at once, so the next Awake
 * restores it.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
#region 自己写的声音
	public AudioSource Cue_1;
	public AudioSource side_1;
	public AudioSource Hit_1;
	public AudioSource pocket_1;
	public AudioSource bgMusic_1;
	public AudioSource flashLight_1;
	public AudioSource bgMusic_2_Login;
	public AudioSource linkageBeyond;
	public AudioSource linkageFail;
	public AudioSource countDown;
	public AudioSource selfTurn;
	public AudioSource backCancel;
	public AudioSource fineTuningFeet; //微调脚部声	
	public AudioSource menu; //菜单声
	public AudioSource sure;
	public AudioSource getMoney;
	public AudioSource warmHaveNet;
	public AudioSource robotTrusteeship;
	public AudioSource upLevel;
	public AudioSource seal; //封印声
	public AudioSource taskFail;//任务失败
	public AudioSource taskSuccese;//任务成功
	public AudioSource tiggerControl;//拉杆
	public AudioSource tiggerMusic;
	public AudioSource tiggerRoll;
	public AudioSource tiggerCoin;
	
	/// <summary>
	/// Index 0 to 14 maps to balls 1 to 15; the table is built in Start, so ball sounds need Start
	/// to have run.
	/// </summary>
	private AudioSource[] audioSources;
	
#endregion
	
#region 角色声音
	public AudioSource Ball_1;
	public AudioSource Ball_2;
	public AudioSource Ball_3;
	public AudioSource Ball_4;
	public AudioSource Ball_4_1;
	public AudioSource Ball_4_2;
	public AudioSource Ball_5;
	public AudioSource Ball_5_6;
	public AudioSource Ball_6;
	public AudioSource Ball_7;
	public AudioSource Ball_7_1;
	public AudioSource Ball_8;
	public AudioSource Ball_9;
	public AudioSource Ball_10;
	public AudioSource Ball_11;	
	public AudioSource Ball_12;
	public AudioSource Ball_13;
	public AudioSource Ball_14;
	public AudioSource Ball_15;
	public AudioSource Ball_foul;
	
#endregion
	
#region 变量
	public float effectValue = 0.5f; //音效音量
	public float musicValue = 0.5f;	 //音乐音量
	public bool isPlayMusic = true;
	public bool isPlayEffect = true;
	
	/// <summary>
	/// Background music plays at half of musicValue, so a musicValue of 0.8 gives a volume of 0.4.
	/// </summary>
	private static float BG_MUSIC_VOLUME = 0.5f;//第三版本背景声统一处理
#endregion
	
	void Awake ()
	{
//获取声音配置
		if(PlayerPrefs.HasKey("effectValue"))
		{
			effectValue = PlayerPrefs.GetFloat("effectValue");
		}
		if(PlayerPrefs.HasKey("musicValue"))
		{
			musicValue = PlayerPrefs.GetFloat("musicValue");
		}
		if(PlayerPrefs.HasKey("isPlayMusic"))
		{
			// The flags are stored as ints 0 and 1, because PlayerPrefs has no bool type.
			isPlayMusic = System.Convert.ToBoolean(PlayerPrefs.GetInt("isPlayMusic"));
		}
		if(PlayerPrefs.HasKey("isPlayEffect"))
		{
			isPlayEffect = System.Convert.ToBoolean(PlayerPrefs.GetInt("isPlayEffect"));
		}
	}
	
	// Use this for initialization
	void  Start ()
	{
		audioSources = new AudioSource[]{Ball_1,Ball_2,Ball_3,Ball_4,Ball_5,Ball_6,Ball_7,Ball_8,Ball_9,Ball_10,Ball_11,Ball_12,Ball_13,Ball_14,Ball_15};
		DontDestroyOnLoad (gameObject); //不销毁	
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	// 播放入袋声
	public void PlayBallEnterBagSound (int ballNum, float volume)
	{
		// Ball numbers outside 1 to 15 are ignored, matching the fifteen-entry table.
		if(!isPlayEffect || ballNum > 15 || ballNum < 1)
		{
    		return ;
		}
		AudioSource playerClip = getBallEnterBagClip (ballNum);
		playerClip.volume = volume * effectValue;
		// The coroutine is started by name, so this string must match the method below; the sound
		// plays one second later.
		StartCoroutine ("delayPlayBallEnter", playerClip);
	}
	
	IEnumerator delayPlayBallEnter (AudioSource clip)
	{
		yield return new WaitForSeconds (1.0f);
		// If that source is still playing when the delay ends, the new request is dropped rather
		// than restarted.
		if (!clip.isPlaying) {
			clip.Play ();
		}
	}

	//根据球类型 返回要播放的音乐片段
	AudioSource getBallEnterBagClip (int ballNum)
	{
		AudioSource clip = audioSources [ballNum - 1];
		return clip;
	}
	// 普通方法
	public void PlaySound (AudioClip clip, float volume)
	{
		if(!isPlayEffect)
		{
			return ;
		}
		// The volume passed in is scaled by effectValue before NGUITools plays the clip.
		NGUITools.PlaySound (clip, volume * effectValue);
	}

	public void PlayHit (float Value)
	{
		if(!isPlayEffect)
		{
			return ;
		}
		Hit_1.volume = Value * effectValue;
		Hit_1.Play ();
	}

	/// <summary>
	/// Waits one clip length, then destroys the GameObject of the given source.
	/// </summary>
	IEnumerator waitToDestroy (AudioSource hit_1_clone)
	{
		yield return new WaitForSeconds (hit_1_clone.clip.length);
		Destroy (hit_1_clone.gameObject);
	}

	public void PlaySide (float Value = 0)
	{
		if(!isPlayEffect)
		{
			return ;
		}
			side_1.volume = Value * effectValue;
			side_1.Play ();
	}
	//播放入洞时的声音
	public void PlayPocket (float Value = 0, bool isDestroy = false)
	{
		if(!isPlayEffect)
		{
			return ;
		}
		pocket_1.volume = Value * effectValue;
		pocket_1.Play ();
	}

	public void PlayCue (float Value = 0, bool isFirstCue = false)
	{
		if(!isPlayEffect)
		{
			return ;
		}
		if (isFirstCue) {
			// The first cue ignores both Value and effectValue and plays at full volume.
			Cue_1.volume = 1f;
		} else {
			Cue_1.volume = Value * effectValue;
		}
		Cue_1.Play ();
	}

	//-------------------以下为声音播放的方法--------------------------------------
	//播放背景声
	public void PlayBgMusic (AudioSource bgMusic, bool isPlay)
	{
		// With music off, the source is stopped even when isPlay is true.
		if(!isPlayMusic)
		{
			bgMusic.Stop ();
			return ;
		}
		if (isPlay) {
			bgMusic.volume = BG_MUSIC_VOLUME * musicValue;
			// A track that is already playing is not restarted, so repeated calls keep it running.
			if (!bgMusic.isPlaying) {
				bgMusic.Play ();
			}
		} else {
			bgMusic.Stop ();
		}
	}

	//播放连击  有首款
	public void PlayLinkageBeyond (int comboNum, bool isPlay)
	{
		if(!isPlayEffect)
		{
			return ;
		}
		if (isPlay) {
			float random = elvevex.Utils.Randoms.getRandomIntBetween (0, 1);
			// The volume rises by 0.4 per combo above four: combo 4 gives 0.4 and combo 5 gives
			// 0.8, before effectValue. Unity clamps AudioSource volume to 1.
			linkageBeyond.volume = (0.4f + (comboNum - 4) * 0.4f) * effectValue;
			if (comboNum == 4) {
			
				// A roll of 2 or less plays one voice variant, 6 or more plays the plain combo
				// sound, and anything else plays the other variant.
				int randomNum = NGUITools.RandomRange (1, 10);
				if (randomNum <= 2) {
					Ball_4_1.volume = (0.4f + (comboNum - 4) * 0.4f) * effectValue;
					Ball_4_1.Play ();
				} else if (randomNum >= 6) {
					linkageBeyond.Play ();
				} else {
					Ball_4_2.volume = (0.4f + (comboNum - 4) * 0.4f) * effectValue;
					Ball_4_2.Play ();
				}
			} else if (comboNum >= 7) {
				linkageBeyond.volume = 0.4f * effectValue;
				flashLight_1.volume = 1f * effectValue;
				if (!flashLight_1.isPlaying) {
					if (comboNum == 10 || comboNum == 14 || comboNum == 7) {
						Ball_7_1.Play ();
					} 
				}
			} else {
				// For other combos, a roll of 5 or more plays Ball_5_6 at 0.3 per combo above
				// four, so combo 5 gives 0.6 before effectValue.
				int randomNum = NGUITools.RandomRange (1, 10);
				if (randomNum >= 5) {
					Ball_5_6.volume = (0.3f + (comboNum - 4) * 0.3f) * effectValue;
					Ball_5_6.Play ();
				}
			}
		} else {
			linkageBeyond.Stop ();
			flashLight_1.Stop ();
		}
	}

	//播放連擊失敗
	public void PlayLinkageFail (int comboNum, bool isPlay)
	{
		if(!isPlayEffect)
		{
			return ;
		}
		// Below four combos, or when isPlay is false, the fail sound is stopped instead.
		if (isPlay && comboNum >= 4) {
			linkageBeyond.volume = (0.5f + comboNum * 0.1f) * effectValue;
			if (!linkageFail.isPlaying) {
				linkageFail.Play ();
			}
		} else {
			linkageFail.Stop ();
		}
	}

	//播放倒计时声音
	public void PlayCountDown (float Value, bool isPlay)
	{
		if(!isPlayEffect)
		{
			return ;
		}
		// Unity's bool check on countDown lets this run even when no source is assigned.
		if (countDown && isPlay) {
			countDown.volume = Value * effectValue;
			countDown.Play ();
			// Loops until a call with isPlay false stops it and clears the loop.
			countDown.loop = true;
		} else if (countDown) {
			countDown.Stop ();
			countDown.loop = false;
		}
	}
	//设置供外界调用
	public void setEffectValue(float volume)
	{
		// The value is saved at once under the same key that Awake reads.
		PlayerPrefs.SetFloat("effectValue",volume);
		effectValue = volume;
	}
	
	public void setMusicValue(float volume)
	{
		PlayerPrefs.SetFloat("musicValue",volume);
		musicValue = volume;
	}
	
	public void setIsPlayMusic(bool volume)
	{
		isPlayMusic = volume;
		PlayerPrefs.SetInt("isPlayMusic",System.Convert.ToInt32(volume));
	}

	public void setIsPlayEffect(bool volume)
	{
		isPlayEffect = volume;
		PlayerPrefs.SetInt("isPlayEffect",System.Convert.ToInt32(volume));
	}
	 
}
