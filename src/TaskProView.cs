/*
 * Switches between the level view and a group's task list in response to two UIManager broadcasts,
 * registered in Start and removed in OnDestroy. Every enable starts back on the level view.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Events;

public class TaskProView : MonoBehaviour
{
    public TaskProLevelView levelView;
    public TaskProListView listView;
    public GameObject closeBtn;

	// Use this for initialization
	void Start()
    {
        UIManager.RegistListener("task show pro list", onShowList);
        UIManager.RegistListener("task show pro level", onShowLevel);
    }

    void OnEnable()
    {
        levelView.gameObject.SetActive(true);
        listView.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        UIManager.RemoveListener("task show pro list", onShowList);
        UIManager.RemoveListener("task show pro level", onShowLevel);
    }

    void Update()
    {
        
    }

    private void onShowList(IEventData<string> e)
    {
        // The list event carries a group id and name; the cast throws if another payload type is
        // broadcast under this name.
        EventData<string, KeyValuePair<int,string>> evt = (EventData<string, KeyValuePair<int,string>>)e;
        var kv = evt.Data;
        levelView.gameObject.SetActive(false);
        listView.gameObject.SetActive(true);
        listView.setContext(kv);
        // The close button stays hidden until the level view returns.
        closeBtn.SetActive(false);
    }

    private void onShowLevel(IEventData<string> e)
    {
        levelView.gameObject.SetActive(true);
        listView.gameObject.SetActive(false);
        closeBtn.SetActive(true);
    }
}
