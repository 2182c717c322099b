/*
 * Drives the in-game expression picker. show builds or reuses the item list and marks the panel
 * open, and judgeHit closes the panel on taps outside it. A tapped item reaches onClickExpreItem,
 * which plays the animation through an ExprePicLoad, created on first use, and tells the sender an
 * expression was picked. init must run before a click, because the click passes on the stored
 * GlobalConfig and socket.
 */
using UnityEngine;
using System.Collections;
/*
 * Title:游戏中表情显示界面类
 * 
 * Description： 实现游戏中发送者与接受者的表情表现及聊天信息表现
 */
public class ExpressionView : MonoBehaviour {
	#region editable variable
	public GameObject expressionContainer;//容器
	public UIGrid expressionGrid;
	public GameObject expressionPlayContainer;
	#endregion
	public bool isShow = false;//是否显示表情界面
	private GlobalConfig globalConfig;
	private GameNet.NetWork.GameRoomSocket gameRoomSocket;
	public ExprePicLoad exprePicLoad;//表情动画类
	public GameObject msgSender;
	
	/// <summary>
	/// Caches created item objects by name, so show instantiates each one only once.
	/// </summary>
	private Hashtable itemHash = new Hashtable();

	void Awake(){
		if(exprePicLoad!=null){
			NGUITools.SetActive(exprePicLoad.gameObject,false);
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/**
	 * 赋值全局变量
	 */
	public void init(GlobalConfig globalConfig,GameNet.NetWork.GameRoomSocket gameRoomSocket){
		this.globalConfig = globalConfig;
		this.gameRoomSocket = gameRoomSocket;
	}
	
	/**
	 * 启用表情，用于发送者选择表情后，接受者点击屏幕时，隐藏接受者的聊天，表情界面
	 */
	public bool judgeHit(string hitTag){
		// While the panel is open, a hit on anything not tagged ExpressionTag closes it and
		// returns false; a hit on the panel returns true.
		if(isShow){
			if(hitTag != "ExpressionTag"){
				hide();
				return false;
			}else{
				return true;
			}
		}
		return false;
	}
	
	/**
	 * 展示表情界面
	 */
	public void show(GameObject msgSender){
  		this.msgSender = msgSender;
		gameObject.SetActiveRecursively(true);
		isShow = true;
		GameObject items = null;
		if(!itemHash.ContainsKey("ExpreItem_1")){
			items = GameObjectHand.creatGameObject(expressionContainer.transform, "Expression/ExpreItems", "ExpreItem_1"
								,new Vector3(-33,3,0),new Vector3(360,360,1));
			itemHash.Add("ExpreItem_1",items);
			NGUITools.SetActive(items, true);
			items = null;
		}else{
			items = (GameObject)itemHash["ExpreItem_1"];
			NGUITools.SetActive(items, true);
			items = null;
		}
		expressionGrid.repositionNow = true;
	}
	
	/**
	 * 隐藏表情界面
	 */
	public void hide(){
		isShow = false;
		gameObject.SetActiveRecursively(false);//隐藏表情动画，聊天窗口
		msgSender = null;
	}
	
	/**
	 * 表情选项点击事件
	 */
	public void onClickExpreItem(GameObject go){
		// The id is the part after the first underscore, so "ExpreItem_3" gives 3; a name without
		// an underscore, or with a non-numeric part, throws.
		int id = System.Convert.ToInt32(go.transform.name.Split('_')[1]);
		globalConfig.soundManager.PlaySound(globalConfig.soundManager.menu.clip,0.6f);
		if(exprePicLoad!=null){
			// An existing player is deactivated first, and PlayExpression then reactivates it from
			// frame 1.
			NGUITools.SetActive(exprePicLoad.gameObject,false);
		}else{
			GameObject go1 = GameObjectHand.creatGameObject(expressionPlayContainer.transform,"room/ExpressionPlay","ExpressionPlay"
				,new Vector3(56,-89,-100),new Vector3(60,1,60));
			exprePicLoad = go1.GetComponent<ExprePicLoad>();//创建表情播放窗口时同时创建表情动画类
			go1 = null;
			Resources.UnloadUnusedAssets();
		}
		exprePicLoad.PlayExpression(globalConfig,gameRoomSocket,id,false);//调用表情动画类，播放
		if(msgSender){
			msgSender.SendMessage("choiseChatOrExpress","express");
		}
		
		hide();
	}
}
