/*
 * Fills the about panel with the player's name and a "V"-prefixed version, and opens the policy or
 * service web pages on click.
 */
using UnityEngine;

public class AboutView : MonoBehaviour {
	
	public UILabel labelUserName;
	public UILabel labelVersion;
		
	void Start () {
		labelUserName.text = AppController.Instance.Player.Name;
		labelVersion.text = "V" + AppConfig.Instance.VersionName;
	}
	
	void onClickPolicy() {
		ExtendInterface.CallPolicyWeb();
	}
	
	void onClickService() {
		ExtendInterface.CallServiceWeb();
	}
}
