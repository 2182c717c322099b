/*
 * Builds the progression group tiles from the configured group list with a pool of
 * TaskProLevelItem objects. It rebuilds on every OnEnable, so tiles reflect the player's current
 * group each time the view appears. Extra tiles are cloned from the hidden template, and unused
 * ones are hidden. The grid is laid out at once and again half a second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskProLevelView : MonoBehaviour {
	public UIGrid Container;
	public List<TaskProLevelItem> Items;
	
	AppController app;
	LoaderManager loader;
	
	void Awake () {
		app = AppController.Instance;
		loader = LoaderManager.Instance;
		// Hides the template in Awake, before the first OnEnable, which reactivates it if there is
		// at least one group.
		Items[0].gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	
	}

	void OnDestroy() {
		// Cancels a pending delayed layout so it does not run on a destroyed view.
		CancelInvoke("setReposition");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable() {
		setContext();
	}

	void setContext() {
		TasksConfig config = app.XConfig.tasksConfig;

		KeyValuePair<int, string>[] gidNameArray = config.GroupIdArr;
		
		int count = gidNameArray.Length;
		int max = Items.Count;
		
		TaskProLevelItem item;
		GameObject childGob;
		
		int i = 0;
		for (; i < count; i++) {
			if (max > i) {
				Items[i].SetContext(gidNameArray[i]);
				Items[i].gameObject.SetActive(true);
			} else {
				// The clone copies `Items[0]`, which the first iteration has activated, so it
				// starts visible.
				childGob = (GameObject)Instantiate(Items[0].gameObject);
				childGob.name = "item" + i;
				childGob.transform.parent = Container.transform;
				childGob.transform.localPosition = Vector3.zero;
				childGob.transform.localScale = Vector3.one;
				
				item = childGob.GetComponent<TaskProLevelItem>();
				item.SetContext(gidNameArray[i]);
				Items.Add(item);
			}
		}
		
		for (; max > i; i++) {
			Items[i].gameObject.SetActive(false);
		}
		
		Container.Reposition();
		// Schedules a second layout pass in 0.5 s by method name; OnDestroy cancels it if the view
		// goes away first.
		Invoke("setReposition", 0.5f);
	}
	
	void setReposition() {
		Container.Reposition();
	}
}
