/*
 * Shows a paged help screen driven by SpecialDragPanel. Each frame, Update compares the panel's
 * page with its own copy; on a change it dims the old page marker, lights the new one and sets the
 * title. hide rewinds the panel to page 1.
 */
using UnityEngine;

public class GameHelpView : MonoBehaviour {
	
	public SpecialDragPanel specialDragPanel;
	
	public UILabel titleTxt;
	
	public UISprite[] objArr;
	
	private int curPageNum=0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(curPageNum!=specialDragPanel.curPageNum){
			// Pages are 1-based and objArr is 0-based, so page 1 lights objArr[0]. The starting
			// value 0 falls outside the array, so the first change dims nothing.
			if(curPageNum-1>=0 && curPageNum-1<objArr.Length){
				objArr[curPageNum-1].alpha = 0.2f;
			}
			curPageNum = specialDragPanel.curPageNum;
			if(curPageNum-1>=0 && curPageNum-1<objArr.Length){
				objArr[curPageNum-1].alpha = 1;
			}
			if(curPageNum==1 ){
				titleTxt.text = LangConfig.getString(123);
				
			}else if(curPageNum>=2 && curPageNum<4){
				titleTxt.text = LangConfig.getString(124);
			}else if(curPageNum==4){
				titleTxt.text = LangConfig.getString(126);
			}else if(curPageNum==5){
				titleTxt.text = LangConfig.getString(127);
			}
		}
	}
	
	void LateUpdate(){
		
	}
	
	public void show(){
		gameObject.SetActiveRecursively(true);
	}
	public void hide(){
		gameObject.SetActiveRecursively(false);
		specialDragPanel.setShowLocPos(1);
	}
	
	public void onImageButton1(){
		specialDragPanel.setShowLocPos(2);
	}
	public void onImageButton2(){
		specialDragPanel.setShowLocPos(4);
	}
	public void onImageButton3(){
		specialDragPanel.setShowLocPos(5);
	}
}
