/*
 * One row of the daily task list. Each SetContext fills the name, reward icon and one of three
 * states: collected, finished, or in progress with a progress bar. The row's place in the list
 * comes from its GameObject name. Claiming a reward sends one request, guarded by `isCalling`. The
 * reply redraws the row from the same task data.
 */
using UnityEngine;

public class TaskDailyItem : MonoBehaviour {
	public UISprite light;
	public UILabel nameTxt;
	public UILabel awardTxt;
	public UISprite awardIcon;
	public UILabel progressTxt;
	public UISlider progressBar;

	public GameObject hasGetItem;
	public GameObject progressItem;
	public GameObject finishItem;

	TaskData _taskData;
	private bool isCalling=false;
	private string _itemIndexName = "item";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy(){
		LoaderManager.RemoveListener("?m=task&p=action&cmd=taskComplete", onTaskGet);
	}

	public void Clear(){
		// Sets the bar to full; TaskDailyView calls this before cloning a row.
		progressBar.sliderValue = 1;
	}

	public void SetContext(TaskData td) {
		_taskData = td;
		
		// Reads the index after the "item" prefix, so "item3" gives 3; the row must be named
		// "item" followed by a number, and only the row whose number is 0 shows the highlight.
		int index = System.Convert.ToInt32(name.Substring(_itemIndexName.Length));
		light.gameObject.SetActive(index == 0);

		nameTxt.text = _taskData.tname;
		awardTxt.text = _taskData.adesc;
		awardIcon.spriteName = string.Empty;
		// Later award checks overwrite earlier ones, so a task with types 1 and 2 shows
		// "award_coin", and type 4 always wins; a medal amount of 3 gives "award_medal_3".
		if (_taskData.hasAwardByType(1)) {
			awardIcon.spriteName = "award_chip";
		}
		if (_taskData.hasAwardByType(2)) {
			awardIcon.spriteName = "award_coin";
		}
		if (_taskData.hasAwardByType(3)) {
			awardIcon.spriteName = "award_cue";
		}
		if (_taskData.hasAwardByType(4)) {
			awardIcon.spriteName = "award_medal_" + _taskData.getAwardAmount(4);
		}
		awardIcon.MakePixelPerfect();
		
		hasGetItem.SetActive(false);
		finishItem.SetActive(false);
		progressItem.SetActive(false);
		if (_taskData.Has_get) {
			hasGetItem.SetActive(true);
		} else if (_taskData.finish) {
			finishItem.SetActive(true);
		} else {
			progressItem.SetActive(true);
			// Splits the first progress text, e.g. "3/5" into "3" and "5", and shows the done
			// count in green.
			string[] progressTxtArr = _taskData.curProgressTxt[0].Split('/');
			progressTxt.text = string.Format("[52DB64]{0}[-]/{1}", progressTxtArr[0], progressTxtArr[1]);
			progressBar.sliderValue = _taskData.cueProgress;
		}
	}

	void onClickGet() {
		SoundEffect.PlayBtnEffect();
		if(!isCalling){
		isCalling= true;
		LoaderManager.RegistListener("?m=task&p=action&cmd=taskComplete", onTaskGet);
		LoaderManager.Instance.PhpCaller.CallTaskGetReward(_taskData.id, _taskData.type);
		}
	}

	void onTaskGet(Elvevex.Events.IEventData<string> e){
		LoaderManager.RemoveListener("?m=task&p=action&cmd=taskComplete", onTaskGet);
		isCalling=false;
		SetContext(_taskData);
	}
}
