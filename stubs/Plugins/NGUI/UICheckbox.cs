// Stand-in for NGUI 2.x UICheckbox (with the game's isSendEvent): holds only what the game calls.
using UnityEngine;

/// <summary>
/// A click toggles isChecked. A change of state after Start sends functionName to
/// eventReceiver (by default its own object) with the new state, unless isSendEvent was cleared
/// just before: clearing it holds back the next change only.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public bool startsChecked = true;

	// Serialized as an Object: the engine stand-in makes up a child object for a null GameObject
	// or component field, and an empty one here would take the messages meant for this object.
	[SerializeField] Object mEventReceiver;

	public GameObject eventReceiver { get { return mEventReceiver as GameObject; } set { mEventReceiver = value; } }

	public string functionName = "OnActivate";
	public bool isSendEvent = true;

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked
	{
		get { return mChecked; }
		set { Set(value); }
	}

	void Awake ()
	{
		if (checkSprite != null) checkSprite.alpha = startsChecked ? 1f : 0f;
	}

	void Start ()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick ()
	{
		if (enabled) isChecked = !isChecked;
	}

	void Set (bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		}
		else
		{
			if (mChecked != state)
			{
				mChecked = state;
				if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;

				if (isSendEvent && eventReceiver != null && !string.IsNullOrEmpty(functionName))
				{
					eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
				}
			}
			isSendEvent = true;
		}
	}
}
