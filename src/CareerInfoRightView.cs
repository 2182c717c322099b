/*
 * Builds or refreshes one title row per array entry and scrolls the list near the last title whose
 * EXP2 is below the current experience. Rows are created once, stored in itemHash under their
 * 1-based position, and reused on later calls. The scroll value is applied in LateUpdate after the
 * grid has been told to reposition.
 */
using System.Collections;
using UnityEngine;

public class CareerInfoRightView : MonoBehaviour {
	public UIDraggablePanel dragPanel;
	public UIPanel careerItemPanel;
	public UIGrid careerItemGrid;
	
	private int count = 0;
	private bool isResetPos=false;
	private float scrollValuePos=0;
	
	private int curItemID=0;
	
	private Hashtable itemHash = new Hashtable();
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void LateUpdate (){
		if(isResetPos) {
			isResetPos=false;
			dragPanel.verticalScrollBar.scrollValue=scrollValuePos;
		}
	}
	
	public void show(data.TitleNameData[] titleNameDataArr,int curExp) {
		gameObject.SetActiveRecursively(true);
		int length=titleNameDataArr.Length;
		for (int i=1; i<=length; i++) {
			if(itemHash.ContainsKey(i)) {
				TitleItemView titleView = (TitleItemView)itemHash[i];
				data.TitleNameData titledata = titleNameDataArr[i-1];
				titleView.setData(titledata,curExp);
				if(titledata.EXP2<curExp){
					curItemID=titledata.ID;
				}
			} else {
				if(titleNameDataArr[i-1]!=null) {
					GameObject item = GameObjectHand.creatGameObject(careerItemPanel.transform,"playerInfo/itemTitle","item"+i);
					TitleItemView titleView = item.GetComponent<TitleItemView>();
					data.TitleNameData titledata = titleNameDataArr[i-1];
					titleView.setData(titledata,curExp);
					itemHash.Add(i,titleView);
					item = null;
					if(titledata.EXP2<curExp){
						curItemID=titledata.ID;
					}
				}
			}
		}
		careerItemGrid.repositionNow=true;
		isResetPos=true;
		// With curItemID 5 and 10 titles the scroll value is 3/10 = 0.3; for IDs of 2 or below
		// scrollValuePos keeps its earlier value.
		if((curItemID-2)>0){
			scrollValuePos=((float)(curItemID-2)/(float)length);
		}
	}
	
	public void hide() {
		gameObject.SetActiveRecursively(false);
	}
}
