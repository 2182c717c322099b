/*
 * Lists every type 3 task once at Start, filling existing rows and cloning the first row for any
 * extra tasks, then hides rows beyond the task count. The grid is repositioned at once and again
 * half a second later.
 */
using UnityEngine;

public class TaskTitleView : MonoBehaviour
{
    public UIGrid Container;
    public System.Collections.Generic.List<TaskTitleItem> Items;
    AppController app;
    LoaderManager loader;
	// Use this for initialization
	void Start()
    {
        app = AppController.Instance;
        loader = LoaderManager.Instance; 
        // The template row is hidden first; SetContext turns it back on if there is at least one
        // task.
        Items[0].gameObject.SetActive(false);
        SetContext(); 
	}

	// Update is called once per frame
	void Update ()
    {
	
	}

    private void SetContext()
    {
        TaskData[] _datas = app.Player.myTasksData.getTaskByType(3);
        int lenNew = _datas.Length;
        int lenOld = Items.Count;
        for (int i = 0; i < lenNew; i++)
        {
            TaskTitleItem  item;
            if (lenOld > i)
            {
                Items[i].SetContext(_datas[i]);
                Items[i].gameObject.SetActive(true);
            }
            else
            {
                GameObject go = (GameObject)Instantiate(Items[0].gameObject);
                // Clones are named "item" plus their index before SetContext, which reads the
                // index from the name.
                go.name = "item" + i;
                go.transform.parent = Container.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                item = go.GetComponent<TaskTitleItem>();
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
