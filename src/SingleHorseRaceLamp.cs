/*
 * Loops one fixed localized message (string 118) forever. show, called per frame, moves the panel
 * left at SPEED units per second and snaps it back to x = 510 once it passes -510 minus
 * showTxt.sprite.x.
 */
using UnityEngine;

public class SingleHorseRaceLamp : MonoBehaviour {
	
	public UILabel showTxt;
	public GameObject panelContainer;
	
	private Vector3 pos;
	
	private bool isShow;
	
	// Use this for initialization
	void Awake () {
		
	}
	
	void Start () {
		pos = panelContainer.transform.localPosition;
		pos.x = 510f;
		panelContainer.transform.localPosition = pos;
	}
	
	void Update(){
	}
	
	public void show(){
		showTxt.text = LangConfig.getString(118);
		pos = panelContainer.transform.localPosition;
		pos.x -= Time.deltaTime*data.HorseRaceLampConfig.SPEED;
        panelContainer.transform.localPosition = pos;
		if(pos.x < -510f-showTxt.sprite.x){
			pos.x = 510f;
			panelContainer.transform.localPosition = pos;
		}
	}
}
