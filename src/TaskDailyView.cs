/*
 * Fills the daily task list with type 2 tasks from the player's data, using a pool of
 * TaskDailyItem rows. Start hides the template row and builds the list once. Rows beyond the pool
 * are cloned from `Items[0]` and named "item" plus their index, which TaskDailyItem reads back.
 * The grid is laid out at once and again after half a second.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskDailyView : MonoBehaviour {
	public UIGrid Container;
	public List<TaskDailyItem> Items;
	
	AppController app;
	LoaderManager loader;
	
	// Use this for initialization
	void Start () {
		app = AppController.Instance;
		loader = LoaderManager.Instance;
		// Hides the template, which stays hidden only if there are no tasks, since the loop
		// reactivates it for the first task.
		Items[0].gameObject.SetActive(false);
		SetContext();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SetContext() {
		TaskData[] list = app.Player.myTasksData.getTaskByType(2);
		int count = list.Length;
		int max = Items.Count;
		
		TaskDailyItem item;
		GameObject childGob;
		
		int i = 0;
		for (; i < count; i++) {
			if (max > i) {
				Items[i].SetContext(list[i]);
				Items[i].gameObject.SetActive(true);
			} else {
				// The clone copies Items[0]'s current slider, so the template is reset to full
				// first and then refilled with its own task.
				Items[0].Clear();
				childGob = (GameObject)Instantiate(Items[0].gameObject);
				Items[0].SetContext(list[0]); // child0 needs to be resumed.
				
				childGob.name = "item" + i;
				childGob.transform.parent = Container.transform;
				childGob.transform.localPosition = Vector3.zero;
				childGob.transform.localScale = Vector3.one;

				item = childGob.GetComponent<TaskDailyItem>();
				item.SetContext(list[i]);
				Items.Add(item);
			}
		}
		
		// Hides pool rows left over when there are fewer tasks than rows.
		for (; max > i; i++) {
			Items[i].gameObject.SetActive(false);
		}
		
		Container.Reposition();
		Invoke("setReposition", 0.5f);
	}
		
	void setReposition() {
		Container.Reposition();
	}
}
