using UnityEngine;
/*
 * Title:私人房间显示界面类
 * 
 * Description：私人房间的显示界面
 */
public class PrivateRoomView : MonoBehaviour {
	
	public UILabel uiLabel;
	
	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	/**
	 * 显示私人房间窗口，显示用户生成的房间号
	 */
	public void show(int roomId){
		// The window is switched on before the label is set.
		NGUITools.SetActive(gameObject,true);
		uiLabel.text = roomId.ToString();
	}
	
	/**
	 * 隐藏私人房间窗口
	 */
	public void hide(){
		NGUITools.SetActive(gameObject,false);
	}
}
