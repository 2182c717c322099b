/*
 * One clickable small-sign entry in the activity list, created and driven by ActivityView.
 * ActivityView sets msgSender, then calls showSmallSign to activate it and set its overlay, then
 * calls showPic to load its icon into smallSign. A click sends setCurrentSmall before
 * OnClickSmallSignItem, so the highlight changes before the activity data is requested. hide
 * deactivates and destroys the object, then unloads unused assets.
 */
using UnityEngine;
using data;
/**
 * 活动----small item
 * */
public class ActivitySmallItemView : MonoBehaviour {
	public GameObject smallSign;
	
	private int id;
	private int smallId;
	private SmallSignItemData smallSignItemData;
	
	public GameObject msgSender;
	public PicCallShow picCallShow;
	public UISlicedSprite uiSliceSprite;
	
	public ActivitySmallItemView ()
	{
		
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	/**
	 * 显示small singn
	 * */
	public void showSmallSign(SmallSignItemData smallSignItemData, int index){
		this.smallSignItemData = smallSignItemData;

		NGUITools.SetActive(this.gameObject, true);
		setColor (index);
	}
	
	public void showPic(SmallSignItemData smallSignItemData, PicCallShow picCallShow){
		string urlString = ActiviteConfig.getSmallIconUrl (smallSignItemData.smallId);
		picCallShow.showPic (urlString, smallSign);
	}
	
	/**
	 * 隐藏上面所有的东西
	 * */
	public void hide(){
		NGUITools.SetActive(this.gameObject, false);
		GameObject.Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Index 1 clears the black overlay and any other index dims the item with half-transparent
	/// black. ActivityView passes 1 for the first newly created item and for the selected one.
	/// </summary>
	public void setColor(int index){
		if(index != 1){
			uiSliceSprite.color = new Color(0, 0, 0, 0.5f);
		}else{
			uiSliceSprite.color = new Color(0, 0, 0, 0);
		}
	}
	
	public void OnSmallSignItem(){
		msgSender.SendMessage("setCurrentSmall", this);
		msgSender.SendMessage("OnClickSmallSignItem", smallSignItemData.id);
	}
	
}
