using UnityEngine;

public class AchieveView : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Activates this object and every child; hide() deactivates the same tree.
	/// </summary>
	public void show() {
		gameObject.SetActiveRecursively(true);
	}
	
	public void hide() {
		gameObject.SetActiveRecursively(false);
	}
}
