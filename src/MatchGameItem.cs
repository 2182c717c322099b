/*
 * One match slot in the knockout view. SetPlayerView fills both player photos and names and shows
 * a '?' placeholder for a missing player, while SetSiteView reads both sites' Status codes to show
 * playing, waiting, ready or a result. The placeholder size comes from the number in the
 * GameObject's name, so slots 1 to 4 get the small size. The two showPlayer methods broadcast the
 * stored player for a detail view.
 */
using UnityEngine;
/// <summary>
/// 淘汰赛游戏item
/// </summary>
public class MatchGameItem : MonoBehaviour
{
	private Vector3 orgScaleSmall = new Vector3(44, 44, 1);//小球
	
	private Vector3 orgScaleBig = new Vector3(60, 60, 1);//大球
	
	public UILabel LbGameStatus;
	
	public UIPhoto Player1Photo;
	
	public UISprite Player1Frame;
	
	public UILabel LbPlayer1Name;
	
	public UISprite Player1RedLight;
	
	public UILabel LbNoPlyaer1;//玩家1不存在
	
	public UIPhoto Player2Photo;
	
	public UISprite Player2Frame;
	
	public UILabel LbPlayer2Name;
	
	public UISprite Player2RedLight;
	
	public UILabel LbNoPlyaer2;//玩家2不存在
	
	private PlayerData thePlayer1;
	
	private PlayerData thePlayer2;
	
	/// <summary>
	/// Working scale for placeholder and result labels. resetTempScale restores it, because
	/// SetSiteView halves it for result labels.
	/// </summary>
	private Vector3 tempScale;
	
	void Awake()
	{
		resetTempScale();
	}
	
	/// <summary>
	/// 设置大小球大小
	/// </summary>
	private void resetTempScale()
	{
		tempScale = orgScaleBig;
		// The name must be 'GameItem' followed by an integer: GameItem3 gives the 44x44 size and
		// GameItem5 gives 60x60. Any other name makes Substring or Convert.ToInt32 throw.
		int gameIndex = System.Convert.ToInt32(name.Substring("GameItem".Length));
		if(gameIndex <= 4)
		{
			tempScale = orgScaleSmall;
		}
	}
	
	public void SetPlayerView(PlayerData player1, PlayerData player2)
	{
		// Recomputed so the placeholders use this slot's size, not a value halved by an earlier
		// SetSiteView.
		resetTempScale();
		thePlayer1 = player1;
		if(player1 != null)
		{
			Player1Photo.SetPlayer(player1);
			LbPlayer1Name.text = player1.Name;
			Player1Photo.gameObject.SetActive(true);
			LbNoPlyaer1.gameObject.SetActive(false);
		}
		else
		{
			// The photo gets the default icon even though it is then hidden and the '?' label
			// shows in its place.
			Player1Photo.SetPhoto(OutResourse.Instance.DefNoPlayerIcon);
			LbPlayer1Name.text = "等待玩家";
			Player1Photo.gameObject.SetActive(false);
			LbNoPlyaer1.gameObject.SetActive(true);
			LbNoPlyaer1.text = "?";
			LbNoPlyaer1.gameObject.transform.localScale = tempScale;
		}
		
		thePlayer2 = player2;
		if(player2 != null)
		{
			Player2Photo.SetPlayer(player2);
			LbPlayer2Name.text = player2.Name;
			Player2Photo.gameObject.SetActive(true);
			LbNoPlyaer2.gameObject.SetActive(false);
		}
		else
		{
			Player2Photo.SetPhoto(OutResourse.Instance.DefNoPlayerIcon);
			LbPlayer2Name.text = "等待玩家";
			Player2Photo.gameObject.SetActive(false);
			LbNoPlyaer2.gameObject.SetActive(true);
			LbNoPlyaer2.text = "?";
			LbNoPlyaer2.gameObject.transform.localScale = tempScale;
		}
	}
	
	public void SetSiteView(MatchSite site1, MatchSite site2)
	{
		int tempShooter = getShooter(site1, site2);//0 表示两者都不是弈动点
		
		// Every call first clears both frames, the photo tints and the red lights, so only the
		// current state's highlights remain.
		tweenFrame(Player1Frame, false);
		tweenFrame(Player2Frame, false);
		
		Player1Photo.SetColor(Color.white);
		Player2Photo.SetColor(Color.white);
		Player1RedLight.gameObject.SetActive(false);
		Player2RedLight.gameObject.SetActive(false);
		resetTempScale();
		// Checks run in order: a shooting side beats waiting, waiting beats ready, and only then
		// is a winner looked for. Each helper checks site1 before site2.
		if(tempShooter > 0)
		{
			tweenFrame(Player1Frame, tempShooter == 1);
			tweenFrame(Player2Frame, tempShooter == 2);
			LbGameStatus.text = "游戏中...";
		}
		else if(isWaiting(site1, site2))
		{
			LbGameStatus.text = "等待中...";
		}
		else if(isReady(site1, site2))
		{
			LbGameStatus.text = "准备中...";
		}
		else
		{
			int tempWinner = getWinner(site1, site2);//0 表示没有赢家
			// Result labels use half the slot size: 30x30 for a big slot or 22x22 for a small one.
			tempScale.x = tempScale.x * 0.5f;
			tempScale.y = tempScale.y * 0.5f;
			// With no winner, when neither status is 0, the status label keeps its previous text
			// and no result is drawn.
			if(tempWinner == 1)
			{
				LbGameStatus.text = string.Format("[FFFFFF]{0}[-] 胜利", thePlayer1 == null ? string.Empty : thePlayer1.Name);
				Player1Frame.color = Color.yellow;
				Player2Photo.SetColor(new Color(0.5f, 0.5f, 0.5f));
				Player1RedLight.gameObject.SetActive(true);
				LbNoPlyaer1.gameObject.SetActive(false);
				LbNoPlyaer2.gameObject.SetActive(true);
				LbNoPlyaer2.text = "LOSE";
				// A status of 6 on the losing side shows the give-up text instead of LOSE.
				if(site2.Status == 6)
				{
					LbNoPlyaer2.text = "放弃";
				}
				
				LbNoPlyaer2.gameObject.transform.localScale = tempScale;
			}
			else if(tempWinner == 2)
			{
				LbGameStatus.text = string.Format("[FFFFFF]{0}[-] 胜利", thePlayer2 == null ? string.Empty : thePlayer2.Name);
				Player2Frame.color = Color.yellow;
				Player1Photo.SetColor(new Color(0.5f, 0.5f, 0.5f));
				Player2RedLight.gameObject.SetActive(true);
				LbNoPlyaer2.gameObject.SetActive(false);
				LbNoPlyaer1.gameObject.SetActive(true);
				LbNoPlyaer1.text = "LOSE";
				if(site1.Status == 6)
				{
					LbNoPlyaer1.text = "放弃";
				}
				
				LbNoPlyaer1.gameObject.transform.localScale = tempScale;
			}
		}
	}
	
	private bool isWaiting(MatchSite site1, MatchSite site2)
	{
		// Either side at status 2 counts as waiting, while ready needs both sides at status 5.
		return site1.Status == 2 ||
			site2.Status == 2;
	}
	
	private bool isReady(MatchSite site1, MatchSite site2)
	{
		return site1.Status == 5 &&
			site2.Status == 5;
	}
	
	/// <summary>
	/// 获取弈动点
	/// </summary>
	/// <returns>1表示弈动点1、2表示弈动点2、0没有</returns>
	private int getShooter(MatchSite site1, MatchSite site2)
	{
		if(site1.Status == 3)
		{
			return 1;
		}
		
		if(site2.Status == 3)
		{
			return 2;
		}
		
		return 0;
	}
	
	/// <summary>
	/// 胜利用户
	/// </summary>
	/// <returns>1 用户1、2 用户2、0没有</returns>
	public int getWinner(MatchSite site1, MatchSite site2)
	{
		// site1 is checked first, so if both sites have status 0, player 1 is reported as the
		// winner.
		if(site1.Status == 0)
		{
			return 1;
		}
		
		if(site2.Status == 0)
		{
			return 2;
		}
		
		return 0;
	}
	
	/// <summary>
	/// When isOn is true the frame is shown and its color is tweened from white toward yellow over
	/// 2 s in ping-pong style. When false the frame is hidden, the tween is disabled and the color
	/// is reset to white.
	/// </summary>
	private void tweenFrame(UISprite sprite, bool isOn)
	{
		sprite.gameObject.SetActive(isOn);
		if(isOn)
		{
			sprite.color = Color.white;
			TweenColor.Begin(sprite.gameObject, 2.0f, Color.yellow).enabled = true;
			TweenColor.Begin(sprite.gameObject, 2.0f, Color.yellow).style = UITweener.Style.PingPong;
		}
		else
		{
			TweenColor.Begin(sprite.gameObject, 2.0f, Color.white).enabled = false;
			sprite.color = Color.white;
		}
	}
	
	private void showPlayer_1()
	{
		// The stored player may be null when the slot is empty, and it is broadcast as is.
		UIManager.Instance.Message.Boardcast("seeUserInfoByMid", thePlayer1);
	}
	
	private void showPlayer_2()
	{
		UIManager.Instance.Message.Boardcast("seeUserInfoByMid", thePlayer2);
	}
}
