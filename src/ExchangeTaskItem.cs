/*
 * Shows one daily task row: name, progress text and bar, reward button, and whether the reward was
 * claimed. The button looks active only at a progress of exactly 1. A click then requests the
 * reward. The reply marks the task claimed, adds the reward to the local ticket balance and
 * broadcasts a player info update.
 */
using UnityEngine;
using Elvevex.Events;

public class ExchangeTaskItem : MonoBehaviour {
	public UISprite itemBg;
	public UILabel LbName;
	public UILabel LbCount;
	
	public UISlider prgressBar;
	
	public UILabel getBtnLb;
	public UISprite btnSp;
	public UISprite bycoin;
	
	
	public GameObject hasGetPart;
	public GameObject notGetPart;
	
	private ExchangeTaskData taskData;
	private LoaderManager loader;

	
	string _itemIndexName = "cGoodsItem";
	
	void Awake()
	{
		loader = LoaderManager.Instance;
	}
	
	public void SetContext(ExchangeTaskData chip) 
	{
		taskData = chip;
		int index = System.Convert.ToInt32(name.Substring(_itemIndexName.Length));
		// The index is parsed from the name after "cGoodsItem"; even rows show the background, as
		// "cGoodsItem0" does.
		itemBg.gameObject.SetActive(index%2==0);
		
		LbName.text = taskData.name;
		LbCount.text = taskData.getProgressTxt();
		prgressBar.sliderValue = taskData.getProgerss();
		// Exact comparison: only a progress of exactly 1f counts as complete; any other value dims
		// the button label and icon to half alpha.
		if(taskData.getProgerss()!=1f)
		{
			btnSp.spriteName = "taskRectBtn";
			getBtnLb.text = "[000000]"+taskData.reward.ToString();
			getBtnLb.alpha = 0.5f;
			bycoin.alpha = 0.5f;
		}else
		{		
			btnSp.spriteName = "taskGreenBtn";
			getBtnLb.text = "[ffffff]"+taskData.reward.ToString();
			getBtnLb.alpha = 1f;
			bycoin.alpha = 1f;			
		}
		
		hasGetPart.SetActive(taskData.hasGet);
		notGetPart.SetActive(!taskData.hasGet);
	}
	
	private void onGetTaskReward(IEventData<string> e)
	{
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=completeDailyTask", onGetTaskReward);
		
		EventData<string,int> retEventData = (EventData<string,int>)e;
		if(retEventData.Data>0){			
			switch(retEventData.Data)
			{
				case 1:
					UIManager.ShowSystemTips("领取成功",UIManager.SystemTipType.CommonType,2);
					taskData.hasGet = true;
					SetContext(taskData);
					AppController.Instance.Player.Ticket+=taskData.reward;
					UIManager.Instance.Message.Boardcast("update_player_info");					
					break;
				case ExchangeErrorCode.Exchange_TASK_NOT_COMPLETE:				
					UIManager.ShowSystemTips("任务未完成",UIManager.SystemTipType.ErrorType,2);
					break;
				case ExchangeErrorCode.Exchange_HAS_GET:				
					UIManager.ShowSystemTips("已领取",UIManager.SystemTipType.CommonType,2);
					break;
			}					
		}else
		{
		}
	}
	
	private void onFinishTask() {
		SoundEffect.PlayBtnEffect();
		// A claimed task ignores clicks; an incomplete one shows a tip and sends no request.
		if(taskData.hasGet){
			return;	
		}
		if(taskData.getProgerss()!=1f)
		{
			UIManager.ShowSystemTips("任务未完成",UIManager.SystemTipType.ErrorType,2);
		}else
		{
			LoaderManager.RegistListener("?m=exchange&p=exchange&cmd=completeDailyTask", onGetTaskReward);
			loader.PhpCaller.CallExchangeTaskReward(taskData.id);
		}
		

	}
}
