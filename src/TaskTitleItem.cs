/*
 * Fills one title-task row: its name, progress text, award text and icon, and one of three state
 * panels. A reward request registers a task-complete listener and calls the server, guarded by a
 * busy flag. The reply removes the listener, clears the flag and redraws the row from the same
 * data, and OnDestroy removes the listener too.
 */
using UnityEngine;
using Elvevex.Events;
using System;

public class TaskTitleItem : MonoBehaviour
{
    public UISprite light;
    public UILabel nameTxt;
    public UILabel descTxt;
    public UILabel awardTxt;
    public UISprite awardIcon;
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

	void Update ()
    {
	
	}

    void OnDestroy()
    {
        LoaderManager.RemoveListener("?m=task&p=action&cmd=taskComplete", onTaskGet);
    }

    public void SetContext(TaskData td)
    {
        _taskData = td;
        
        // The name must be "item" plus digits, e.g. "item0" gives 0 and lights the highlight; any
        // other name makes the conversion throw.
        int index = System.Convert.ToInt32(this.name.Substring(_itemIndexName.Length));
        light.gameObject.SetActive(index == 0);
        nameTxt.text = _taskData.tname;
        // The first progress entry is split on '/', e.g. "12/20" shows 12 in colour markup after a
        // fixed prefix, then "/20".
        string[] arr = _taskData.curProgressTxt[0].Split('/');
        descTxt.text = string.Format("所需等级:[7891ff]{0}[-]/{1}",arr[0],arr[1]);
        awardTxt.text = _taskData.adesc;
        awardIcon.spriteName = string.Empty;
        // Later checks override earlier ones, so the highest matching award type picks the icon.
        if (_taskData.hasAwardByType(1)) awardIcon.spriteName = "award_chip";
        if (_taskData.hasAwardByType(2)) awardIcon.spriteName = "award_coin";
        if (_taskData.hasAwardByType(3)) awardIcon.spriteName = "award_cue";
        if (_taskData.hasAwardByType(4)) awardIcon.spriteName = "award_medal_" + _taskData.getAwardAmount(4);
        
        awardIcon.MakePixelPerfect();
        hasGetItem.SetActive(false);
        finishItem.SetActive(false);
        progressItem.SetActive(false);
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
        }
    }

    private void onClickGet()
    {
        SoundEffect.PlayBtnEffect();
        if (!isCalling)
        {
            isCalling = true;
            LoaderManager.RegistListener("?m=task&p=action&cmd=taskComplete", onTaskGet);
            LoaderManager.Instance.PhpCaller.CallTaskGetReward(_taskData.id, _taskData.type);
        }
    }

    private void onTaskGet(IEventData<string> e)
    {
        LoaderManager.RemoveListener("?m=task&p=action&cmd=taskComplete", onTaskGet);
        isCalling = false;
        SetContext(_taskData);
    }

}
