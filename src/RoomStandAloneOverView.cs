/*
 * Shows the single-player level result panel. show stores the outcome, level data and star count,
 * writes the group-level label, records the star scale from the first star holder, and branches to
 * the win or lose layout. On a win, as many star sprites are shown as were earned and one to three
 * starlight objects are lit. Each star holder then drops in from 10 times its size, one after
 * another through coroutines, with a win sound added for six stars. The buttons broadcast retry,
 * next-level or back-to-hall events through RoomManager; retry and next also destroy the panel.
 */
using UnityEngine;
using System.Collections;
using data;

public class RoomStandAloneOverView : MonoBehaviour
{
	public UISprite titleSp;
	public UILabel titleLabel;
	public UILabel levelLabel;
	public UISprite centerSpr;
	public GameObject failItem;
	public GameObject successItem;
	public GameObject[] starGOs = new GameObject[3];
	public UISprite[] stars = new UISprite[6];
	public GameObject[] starlight = new GameObject[3];

	private StandAloneLevelData levelData;
	private int getStarNum;
	private bool winOrLose;
	private Vector3 starItemScale;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/**
	 * 
	 * @param 赢还是输。
	 * @param level的数据结构
	 * @param 赢得星星数，这个可以从level的数据结构中获取，暂时没有功能，所以传了个参数
	 **/
	public void show(bool winOrLose, StandAloneLevelData levelData, int getStarNum)
	{
		this.winOrLose = winOrLose;
		this.levelData = levelData;
		this.getStarNum = getStarNum;
		levelLabel.text = string.Format("第{0}-{1}关", levelData.groupID, levelData.levelID);

		// Captured before dealWithWin scales the holders up, because each star tween shrinks back
		// to this size.
		starItemScale = starGOs[0].transform.localScale;

		if (winOrLose)
		{
			dealWithWin();
		}
		else
		{
			dealWithLose();
		}
	}

	public void gameDestroy()
	{
		titleSp = null;
		titleLabel = null;
		centerSpr = null;
		failItem = null;
		successItem = null;
		stars = null;
		
		Destroy(gameObject);
	}

	// 挑战失败处理
	void onClickFailButton()
	{
		// A failed level offers only a retry, so it reuses the retry handler, including its sound
		// and destroy.
		onClickSuccAgainButton();
	}

	// 下一关
	void onClickSuccNextButton()
	{
		SoundEffect.PlayBtnEffect();
		// Level 10 and above counts as the end of a group: instead of a next-level event it
		// returns to the hall's stand-alone group list.
		if(levelData.levelID>=10)
		{
			BackHallAutoEnterData backData=new BackHallAutoEnterData();
			backData.autoEnter =BACK_TO_HALL_ENTER.STAND_ALONE_GROUP;
		   RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL,backData);
		}else
		{
			data.RoomManager.ShareInstance.Message.Boardcast<StandAloneLevelData>(GameConfig.EVENT_STAND_ALONE_OVER_NEXT_LEVEL, levelData);
		}
	    gameDestroy();	
	  
	}

	// 再来一次
	void onClickSuccAgainButton()
	{
		SoundEffect.PlayBtnEffect();
		data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_STAND_ALONE_OVER_AGAIN);
		gameDestroy();
	}

	// 返回关卡列表
	void onBack()
	{
		SoundEffect.PlayBtnEffect();
		BackHallAutoEnterData backData = new BackHallAutoEnterData();
		backData.autoEnter = BACK_TO_HALL_ENTER.STAND_ALONE_LEVEL;
		// The level being left is attached to the event data.
		backData.Data = levelData;
		data.RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL, backData);
	}
	
	// 处理获胜逻辑
	private void dealWithWin()
	{
		UISprite spr;
		int i = 0;
		// Example: getStarNum 3 turns on stars[0] to stars[2] and turns off stars[3] to stars[5].
		for (i = 0; i < getStarNum; ++i)
		{
			spr = stars[i];
			NGUITools.SetActive(spr.gameObject, true);
		}

		for (i = getStarNum; i < stars.Length; ++i)
		{
			spr = stars[i];
			NGUITools.SetActive(spr.gameObject, false);
		}
		
		starlight[0].SetActive(false);
		starlight[1].SetActive(false);
		starlight[2].SetActive(false);
		
		// Starlights follow stars in pairs: 1–2 stars light one, 3–4 light two and 5–6 light
		// three, while 0 or any other count lights none.
		switch(getStarNum)
		{
		case 1:
		case 2:
			starlight[0].SetActive(true);
			break;
		case 3:
		case 4:
			starlight[0].SetActive(true);
			starlight[1].SetActive(true);
			break;
		case 5:
		case 6:
			starlight[0].SetActive(true);
			starlight[1].SetActive(true);
			starlight[2].SetActive(true);
			break;
		default:
			break;
		}

		titleLabel.text = "挑战成功";
		titleSp.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
		NGUITools.SetActive(successItem, true);
		NGUITools.SetActive(failItem, false);

		// 星星显示动画
		for (i = 0; i < starGOs.Length; i++)
		{
			GameObject go = starGOs[i];
			NGUITools.SetActive(go, false);
			// Each holder starts hidden at 10 times its size; the coroutine for holder i waits
			// 0.2·i seconds, so three holders land at 0, 0.2 and 0.4 s.
			go.transform.localScale = 10 * starItemScale;

			StartCoroutine( tween(go, 0.2f*i) );
		}

		if (getStarNum >= 6)
		{
			// After the loop, i equals starGOs.Length, so with three holders the win sound plays
			// at 0.6 s, after the last star has landed.
			Invoke("playWinEffect", 0.2F * i);
		}
	}

	private void playWinEffect()
	{
		SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndWinEffect);
	}


	private	IEnumerator  tween(GameObject go, float time)
	{
		yield return new WaitForSeconds( time);
		
		NGUITools.SetActive(go, true);
		SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndeffectSeal);
		// Shrinks the holder from its 10x start back to the recorded scale in 0.12 s.
		TweenScale ts = TweenScale.Begin(go, 0.12F, starItemScale); 
		ts.method = UITweener.Method.EaseOut;

	}

	// 处理失败逻辑
	private void dealWithLose()
	{
		SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndeffectComboFail);

		NGUITools.SetActive(successItem, false);
		NGUITools.SetActive(failItem, true);
		titleLabel.text = "挑战失败";		
		// Turning the title sprite 180 degrees about x shows the banner upside down for the
		// failure layout.
		titleSp.gameObject.transform.eulerAngles = new Vector3 (180, 0, 0);
		starlight[0].SetActive(false);
		starlight[1].SetActive(false);
		starlight[2].SetActive(false);
	}

}
