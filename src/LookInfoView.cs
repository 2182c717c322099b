/*
 * Fills and shows a player's profile card from a UserData. show writes the name, money, address,
 * win, loss and flee counts, win rate, signature and clear count into labels, then asks the
 * GetAtlasUIManager on GlobalHall for the head image and picks the gender icon. hide clears the
 * card, and judgeHit closes it when a tap lands elsewhere.
 */
using UnityEngine;
using data;

/*
 * Title:玩家信息显示类（实现玩家用户信息显示，信息包括）
 * 
 * Description： 玩家用户名称
 * 			   玩家杯数
 * 			   玩家龙/蛇数量
 * 			   玩家胜利牌局数
 * 			   玩家战败牌局数
 * 			   玩家头像
 * 			   玩家原始性别
 */
public class LookInfoView : MonoBehaviour {
	public UILabel nameTxt;
	public UILabel moneyTxt;
	public UILabel addressTxt;
	public UILabel winTxt;
	public UILabel loseTxt;
	public UILabel fleetTxt;
	public UILabel winRateTxt;
	public UILabel signatureTxt;//个性签名
	public UILabel clearTableTxt;//洗牌次数
	public GameObject headSp;
	public UISprite manSp;
	public UISprite womenSp;
	
	public bool isShow = false;
	
	private GetAtlasUIManager getAtlasUIManager;
	
	public UserData userdata;

	void Awake(){
		NGUITools.SetActive(gameObject,false);//渲染
		getAtlasUIManager = GameObject.Find("GlobalHall").GetComponent<GetAtlasUIManager>();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/**根据数据显示
	 *name 玩家用户名称
	 *收杯数(胜利杯数)
	 *龙或者蛇数量(胜利数率)
	 *胜利牌局数
	 *战败牌局数
	 *userdata 玩家用户信息
	 * */ 
	public void show(UserData userdata){
		// Showing the same mid again is ignored until hide clears userdata.
		if(this.userdata != null && this.userdata.mid==userdata.mid){
			return;
		}//判断玩家信息是否为空
		this.userdata = userdata;
		isShow = true;
		nameTxt.text = userdata.nick;//名称
		// Negative money is clamped to 0 in the passed object itself, not only in the label.
		userdata.money = (userdata.money<=0)?0:userdata.money;
		moneyTxt.text = NumberHand.getNumberStr(userdata.money);
		addressTxt.text = string.IsNullOrEmpty(userdata.address)? LangConfig.getString(98):userdata.address;
		int tmpWin = userdata.wintimes;
		int tmpLose = userdata.losetimes;
		int tmpFleet = userdata.fleetimes;
		winTxt.text = NumberHand.getNumberStr(tmpWin);
		loseTxt.text = NumberHand.getNumberStr(tmpLose);
		fleetTxt.text = NumberHand.getNumberStr(tmpFleet);
		if(tmpWin !=0 || tmpLose !=0){
			// Flees count in the denominator: 3 wins, 1 loss and 0 flees give 3/4 = 0.75, which is
			// rounded to 4 places and shown as 75%.
			winRateTxt.text = System.Math.Round((float)tmpWin/(tmpWin+tmpLose+tmpFleet),4)*100+"%";
		} else{
			winRateTxt.text = "0%";
		}
		signatureTxt.text = string.IsNullOrEmpty(userdata.signature)?LangConfig.getString(97):userdata.signature;
		clearTableTxt.text = NumberHand.getNumberStr(userdata.clearTableTimes);
		getAtlasUIManager.getHead(userdata,headSp);//玩家头像
		NGUITools.SetActive(gameObject,true);//渲染玩家信息
		// sex 0 or 2 selects the women icon; any other value selects the man icon.
		bool isWomenSp = (userdata.sex==0 || userdata.sex==2)?true:false;
		NGUITools.SetActive(womenSp.gameObject,isWomenSp);
		NGUITools.SetActive(manSp.gameObject,!isWomenSp);
	}
	
	/**
	 * 隐藏玩家信息
	 */
	public void hide(){
		
		NGUITools.SetActive(gameObject,false);
		isShow = false;
		userdata = null;
	}
	
	/**
	 * 判断是否当前正在显示玩家信息
	 */
	//发送者，如果有查看页面，再点击屏幕，隐藏并False;
	public bool judgeHit(string hitTag){
		if(isShow){
			if(hitTag != "LookInfoTag"){
				hide();
				return false;
			}else{
				return true;
			}
		}
		return false;
	}
}
