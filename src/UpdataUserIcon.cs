using UnityEngine;

/// <summary>
/// Receives the picked avatar path from the Android host. The object is kept across scene loads so
/// the callback still has a receiver.
/// </summary>
public class UpdataUserIcon : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Forwards the path to the login event dispatcher.
	/// </summary>
	public void OnUpdataUserIcon(string path){
		events.LoginEventDispatcher.Instance().updataUserIcon(path);
	}
}
