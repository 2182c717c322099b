using UnityEngine;

/// <summary>
/// 延迟显示Loading界面, 再延迟部分时长显示取消按钮.
/// </summary>
public class LoadingDelayView : MonoBehaviour {

	/// <summary>
	/// 取消按钮.
	/// </summary>
	public GameObject buttonCancel;

	/// <summary>
	/// 固定三角.
	/// </summary>
	public Transform Turn_1;

	/// <summary>
	/// 行动时间提示节点.
	/// </summary>
	public Transform Turn_3;

	/// <summary>
	/// 水晶节点.
	/// </summary>
	public Transform Turn_4;

	/// <summary>
	/// 取消事件回调定义.
	/// </summary>
	public delegate void CancelEvent();

	/// <summary>
	/// 取消事件.
	/// </summary>
	CancelEvent onCancel = null;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		// The cancel button stays hidden until the delay passed to show elapses.
		NGUITools.SetActive(buttonCancel, false);
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		// Turn_1 and Turn_3 spin clockwise and Turn_4 counter-clockwise, at 100 degrees per second
		// regardless of frame rate.
		Turn_1.Rotate(0, 0, Time.deltaTime * -100);
		Turn_3.Rotate(0, 0, Time.deltaTime * -100);
		Turn_4.Rotate(0, 0, Time.deltaTime * 100);
	}

	/// <summary>
	/// 延迟显示取消按钮.
	/// </summary>
	/// <param name="time">Time.</param>
	public void show(float time, CancelEvent cancelEvent) {
        onCancel = cancelEvent;
		// Invoke looks the method up by name, so renaming delayShowCancelButton silently stops the
		// button from appearing.
		Invoke("delayShowCancelButton", time);
	}

	void delayShowCancelButton() {
		NGUITools.SetActive(buttonCancel, true);
	}

	void onButtonCancel() {
        SoundEffect.PlayCanelEffect();
        if (onCancel != null) {
            onCancel();
        }
		// The callback runs before the view is closed and disposed, so it can still reach this
		// object.
		UIManager.Instance.CloseAndDispose(this.gameObject, "loading/LoadingDelayView");
	}
}
