// Stand-in for NGUI 2.x UIInput: holds only what the game calls. There is no on-screen keyboard:
// typed characters arrive as OnInput messages while the input is selected.
using UnityEngine;

/// <summary>
/// A text field shown through label: the typed text, or defaultText (the label's starting text)
/// while it is empty and not selected. Enter (a '\n' or '\r' in OnInput) submits: functionName
/// is sent to eventReceiver (by default its own object) with the text, and the input is
/// deselected.
/// </summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;

	// Serialized as an Object: the engine stand-in makes up a child object for a null GameObject
	// or component field, and an empty one here would take the messages meant for this object.
	[SerializeField] Object mEventReceiver;

	public GameObject eventReceiver { get { return mEventReceiver as GameObject; } set { mEventReceiver = value; } }

	public string functionName = "OnSubmit";

	string mText = "";
	string mDefaultText = "";
	bool mDoInit = true;

	public string text
	{
		get
		{
			if (mDoInit) Init();
			return mText;
		}
		set
		{
			if (mDoInit) Init();
			mText = (value == null) ? "" : value;
			UpdateLabel();
		}
	}

	public string defaultText
	{
		get
		{
			if (mDoInit) Init();
			return mDefaultText;
		}
		set
		{
			if (mDoInit) Init();
			if (label != null && label.text == mDefaultText) label.text = value;
			mDefaultText = value;
		}
	}

	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set
		{
			if (!value && UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
			else if (value) UICamera.selectedObject = gameObject;
		}
	}

	void Init ()
	{
		mDoInit = false;
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null) mDefaultText = label.text;
	}

	void Awake ()
	{
		if (mDoInit) Init();
	}

	void OnSelect (bool isSelected)
	{
		if (mDoInit) Init();
		UpdateLabel();
	}

	/// <summary>
	/// Typed characters: '\b' erases the last one, '\n' or '\r' submits, others are appended.
	/// </summary>
	void OnInput (string input)
	{
		if (mDoInit) Init();
		if (!selected || !enabled || !NGUITools.GetActive(gameObject)) return;

		for (int i = 0; i < input.Length; ++i)
		{
			char c = input[i];

			if (c == '\b')
			{
				if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1);
			}
			else if (c == '\r' || c == '\n')
			{
				UpdateLabel();
				GameObject receiver = (eventReceiver != null) ? eventReceiver : gameObject;
				receiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
				selected = false;
				return;
			}
			else if (c >= ' ')
			{
				mText += c;
			}
		}
		UpdateLabel();
	}

	void UpdateLabel ()
	{
		if (label == null) return;
		label.text = (string.IsNullOrEmpty(mText) && !selected) ? mDefaultText : mText;
	}
}
