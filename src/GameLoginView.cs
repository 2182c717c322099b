/*
 * Switches a login popup between a sign-in page and a notice page by toggling two select boxes and
 * their matching views. The mask collider is turned off while an animation plays and back on when
 * it ends. Closing plays the button sound, then removes the popup through UIManager.
 */
using UnityEngine;

public class GameLoginView : MonoBehaviour,IAnimation
{

	public GameObject MaskCollider;
	public SelectBox BoxSignIn;
	public SelectBox BoxNotice;
	public SelectBox BoxActive;
 
	public SignInView ViewSignIn;
	public NoticeView ViewNotice;

	void Start () {
		BoxActive.gameObject.SetActive(false);
	}

	public void SetContext(int index = 1) {
		setBoxView(index);
	}

	/// <summary>
	/// Any index other than 1 or 2, such as the 3 sent by onClickActive, deselects both boxes and
	/// hides both views.
	/// </summary>
	void setBoxView(int index) {
		BoxSignIn.Selected = index == 1;
		BoxNotice.Selected = index == 2;
		ViewSignIn.gameObject.SetActive(index == 1);
		ViewNotice.gameObject.SetActive(index == 2);
	}

	public void OnAnimationStart() {
		MaskCollider.SetActive(false);
	}

	public void OnAnimationEnded() {
		MaskCollider.SetActive(true);
	}

	void onClose() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "gameLogin/GameLoginView");
	}

	void onClickSignIn(bool selected) {
		SoundEffect.PlayBtnEffect();
		if (selected) {
			setBoxView(1);
		}
	}

	void onClickNotice(bool selected) {
		SoundEffect.PlayBtnEffect();
		if (selected) {
			setBoxView(2);
		}
	}

	void onClickActive(bool selected) {
		SoundEffect.PlayBtnEffect();
		if (selected) {
			setBoxView(3);
		}
	}
}
