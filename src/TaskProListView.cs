/*
 * Lists the tasks of one group, reusing existing rows and cloning the first row as a template when
 * more are needed, then hiding leftover rows. TaskProView calls setContext with a group id and
 * name, and the back button broadcasts the event that returns to the level view.
 */
using UnityEngine;

public class TaskProListView : MonoBehaviour
{
    public UIGrid Container;
    public System.Collections.Generic.List<TaskProListItem> Items;
    public UILabel groupNameTxt;
    AppController app;
    LoaderManager loader;
    System.Collections.Generic.KeyValuePair<int, string> _kv;
	// Use this for initialization
	void Awake()
    {
        app = AppController.Instance;
        loader = LoaderManager.Instance; 
        // The template row starts hidden; setContext shows it again when the group has at least
        // one task.
        Items[0].gameObject.SetActive(false);
	}

    void OnDestroy()
    { 
        CancelInvoke("setReposition");
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void onClickBack()
    {
        SoundEffect.PlayBtnEffect();
        UIManager.Instance.Message.Boardcast("task show pro level");
    }

    public void setContext(System.Collections.Generic.KeyValuePair<int, string> kv)
    {
        _kv = kv;
        groupNameTxt.text = _kv.Value;
        TaskData[] _datas = app.Player.myTasksData.getTaskDataByGroupId(_kv.Key);
        int lenNew = _datas.Length;
        int lenOld = Items.Count;
        for (int i = 0; i < lenNew; i++)
        {
            TaskProListItem item;
            if (lenOld > i)
            {
                Items[i].SetContext(_datas[i]);
                Items[i].gameObject.SetActive(true);
            }
            else
            {
                // The template is cleared before cloning so the copy starts with a full bar, then
                // refilled with the first task.
                Items[0].Clear();
                GameObject go = (GameObject)Instantiate(Items[0].gameObject);
                Items[0].SetContext(_datas[0]);
                // The name is set before SetContext, which parses the row index from it; local
                // position and scale are reset after reparenting.
                go.name = "item" + i;
                go.transform.parent = Container.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                item = go.GetComponent<TaskProListItem>();
                item.SetContext(_datas[i]);
                Items.Add(item);
            }
        }
        for (int i = lenNew; i < lenOld; i++)
        {
            Items[i].gameObject.SetActive(false);
        }
        Container.Reposition();
        this.Invoke("setReposition", 0.5f);
    }

    private void setReposition()
    {
        Container.Reposition();
    }
}
