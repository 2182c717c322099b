// Stand-in for NGUI 2.x UICamera: holds only what the game calls. It raycasts nothing; whoever
// plays the touches (the Player) sends the NGUI messages (OnPress, OnClick, OnDrag, ...) itself.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks a camera that sends UI events. Keeps the list of such cameras, the camera and touch of
/// the event being handled, and the selected object.
/// </summary>
public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	/// <summary>
	/// One touch from press to release. The click at release is sent only while
	/// clickNotification is not None.
	/// </summary>
	public class MouseOrTouch
	{
		public GameObject pressed;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	/// <summary>
	/// The camera that handled the current event.
	/// </summary>
	static public Camera currentCamera = null;

	/// <summary>
	/// The touch being handled, set by the one who sends the events.
	/// </summary>
	static public MouseOrTouch currentTouch = null;

	static List<UICamera> mList = new List<UICamera>();
	static GameObject mSel = null;

	/// <summary>
	/// The selected object (an input field has the keyboard while selected). Changing it sends
	/// OnSelect(false) to the old one and OnSelect(true) to the new one.
	/// </summary>
	static public GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel != value)
			{
				if (mSel != null) mSel.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
				mSel = value;
				if (mSel != null) mSel.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	void Awake ()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	void OnDestroy ()
	{
		mList.Remove(this);
	}

	/// <summary>
	/// The first UICamera whose camera draws the given layer.
	/// </summary>
	static public UICamera FindCameraForLayer (int layer)
	{
		int layerMask = 1 << layer;

		for (int i = 0; i < mList.Count; ++i)
		{
			UICamera cam = mList[i];
			if (cam == null) continue;
			Camera uc = cam.cachedCamera;
			if ((uc != null) && (uc.cullingMask & layerMask) != 0) return cam;
		}
		return null;
	}
}
