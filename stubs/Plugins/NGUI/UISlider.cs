// Stand-in for NGUI 2.x UISlider (with the game's maxValue): holds only what the game calls.
// Nothing is drawn.
using UnityEngine;

/// <summary>
/// A value from 0 to 1, held at or below maxValue. A change sends functionName to eventReceiver
/// with the new value; Start sends the starting value once.
/// </summary>
public class UISlider : IgnoreTimeScale
{
	// Serialized as an Object: the engine stand-in makes up a child object for a null GameObject
	// or component field, and an empty one here would take the messages meant for this object.
	[SerializeField] Object mEventReceiver;

	public GameObject eventReceiver { get { return mEventReceiver as GameObject; } set { mEventReceiver = value; } }

	public string functionName = "OnSliderChange";
	public float maxValue = 1f;
	public float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set { Set(value, false); }
	}

	void Start ()
	{
		Set(rawValue, true);
	}

	void Set (float input, bool force)
	{
		float val = Mathf.Clamp01(input);
		if (val > maxValue) val = maxValue;
		if (val < 0.001f) val = 0f;

		float prev = rawValue;
		rawValue = val;

		if (force || prev != val)
		{
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
