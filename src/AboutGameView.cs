/*
 * Drives a four-tab settings screen: each tab index from 1 to 4 highlights one title and shows one
 * of four child views, and SetContext and every click handler route through setBoxView.
 */
using UnityEngine;

public class AboutGameView : MonoBehaviour {
	public UISprite[] SpriteTitleBgs;
	public UILabel[] LabelTitles;
	public UISprite[] SpriteTitleSigns;
	
	public SetterView ViewSetter;
	public FeedbackView ViewFeedback;
	public RoleView ViewRole;
	public AboutView ViewAbout;
	
	/// <summary>
	/// Starts at 0, so the first SetContext call always switches, whatever index it gets.
	/// </summary>
	private int current;
	
	public void SetContext(int index = 1) {
		setBoxView(index);
	}
	
	private void setBoxView(int index) {
		if (current == index) {
			return;
		}
		
		SoundEffect.PlayBtnEffect();
		
		current = index;
		// All three title arrays need at least four entries; tab i+1 gets the white color and its
		// background, and the other tabs get a muted tint.
		for (int i = 0; i < 4; i++) {
			NGUITools.SetActive(SpriteTitleBgs[i].gameObject, index == i + 1);
			
			Color color = index == i + 1 ? Color.white : new Color(0x56 / 255f, 0x6c / 255f, 0xb6 / 255f);
			LabelTitles[i].color = color;
			SpriteTitleSigns[i].color = color;
		}
		
		ViewSetter.gameObject.SetActive(current == 1);
		ViewFeedback.gameObject.SetActive(current == 2);
		ViewRole.gameObject.SetActive(current == 3);
		ViewAbout.gameObject.SetActive(current == 4);
	}
	
	private void onClickBack() {
		
		SoundEffect.PlayBtnEffect();
		
		UIManager.Instance.GetBack();
	}
	
	private void onClickSetter() {
		if (current != 1) {
			setBoxView(1);
		}
	}
	
	private void onClickFeedback() {
		if (current != 2) {
			setBoxView(2);
		}
	}
	
	private void onClickRole() {
		if (current != 3) {
			setBoxView(3);
		}
	}
	
	private void onClickAbout() {
		if (current != 4) {
			setBoxView(4);
		}
	}
}
