// Stand-in for NGUI 2.x UIButtonMessage: holds only what the game calls.
using UnityEngine;

/// <summary>
/// On its trigger, sends functionName to target (or its own object) with its own object as the
/// argument.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	// Serialized as an Object: the engine stand-in makes up a child object for a null GameObject
	// or component field, and an empty one here would take the messages meant for this object.
	[SerializeField] Object mTarget;

	public GameObject target { get { return mTarget as GameObject; } set { mTarget = value; } }

	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnHover (bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
	}

	void OnPress (bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnDoubleClick ()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	void Send ()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
