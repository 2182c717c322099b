/*
 * Fills one task row from a TaskData: its texts, award icon, one of three state panels and, while
 * the task is unfinished, a progress bar. A reward request registers a task-complete listener and
 * calls the server, guarded by a busy flag. The reply removes the listener, clears the flag and
 * redraws the row from the same data.
 */
using UnityEngine;
using Elvevex.Events;
using System;

public class TaskProListItem : MonoBehaviour
{ 
    public UISprite light;
    public UILabel nameTxt;
    public UILabel descTxt;
    public UILabel awardTxt;
    public UISprite awardIcon;
    public UILabel progressTxt;
    public UISlider progressBar;
    public GameObject hasGetItem;
    public GameObject progressItem;
    public GameObject finishItem;
    private TaskData _taskData;
    private bool isCalling = false;
    private string _itemIndexName = "item";
	// Use this for initialization
	void Start()
    {
    }

    void OnDestroy()
    {
        LoaderManager.RemoveListener("?m=task&p=action&cmd=taskComplete", onTaskGet);
    }


	void Update ()
    {
	
	}

    public void Clear()
    {
        progressBar.sliderValue = 1.0f;
    }

	public void SetContext(TaskData taskData)
    {
        _taskData = taskData;

        // The row index is parsed from the object name after "item", e.g. "item3" gives 3, so the
        // name must be set before this call; only row 0 shows the highlight.
        int index = System.Convert.ToInt32(this.name.Substring(_itemIndexName.Length));
        light.gameObject.SetActive(index == 0);
        nameTxt.text = _taskData.tname;
        descTxt.text = _taskData.tdesc;
        awardTxt.text = _taskData.adesc;
        awardIcon.spriteName = string.Empty;
        if (_taskData.hasAwardByType(1)) awardIcon.spriteName = "award_chip";
        if (_taskData.hasAwardByType(2)) awardIcon.spriteName = "award_coin";
        if (_taskData.hasAwardByType(3)) awardIcon.spriteName = "award_cue";
        // Later checks override earlier ones, so the highest matching award type sets the icon.
        if (_taskData.hasAwardByType(4)) awardIcon.spriteName = "award_medal_"+_taskData.getAwardAmount(4);
        awardIcon.MakePixelPerfect();
        hasGetItem.SetActive(false);
        finishItem.SetActive(false);
        progressItem.SetActive(false);
        // All three panels were hidden above, so exactly one shows, with collected ranking ahead
        // of finished.
        if (_taskData.Has_get)
        {
            hasGetItem.SetActive(true);
        }
        else if (_taskData.finish)
        {
            finishItem.SetActive(true);
        }
        else
        {
            progressItem.SetActive(true);
            // The first progress entry is expected as "done/total", e.g. "3/10" shows "3" wrapped
            // in colour markup followed by "/10".
            string[] arr = _taskData.curProgressTxt[0].Split('/');
            progressTxt.text = string.Format("[52DB64]{0}[-]/{1}",arr[0],arr[1]); 
            progressBar.sliderValue = _taskData.cueProgress;
        }
    }

    private void onClickGet()
    {
        SoundEffect.PlayBtnEffect();
        if (!isCalling)
        {
            isCalling = true;
            LoaderManager.RegistListener("?m=task&p=action&cmd=taskComplete", onTaskGet);
            LoaderManager.Instance.PhpCaller.CallTaskGetReward(_taskData.id,_taskData.type);
        }  
    }

    private void onTaskGet(IEventData<string> e)
    {
        LoaderManager.RemoveListener("?m=task&p=action&cmd=taskComplete", onTaskGet);
        isCalling = false;
        SetContext(_taskData);
    }

}
