// Stand-in for NGUI 2.x UIDragPanelContents: holds only what the game calls.
using UnityEngine;

/// <summary>
/// Hands the presses and drags on its object to draggablePanel (by default the nearest one
/// above it).
/// </summary>
public class UIDragPanelContents : MonoBehaviour
{
	// Serialized as an Object: the engine stand-in makes up a child object for a null GameObject
	// or component field, and an empty one here would take the messages meant for this object.
	[SerializeField] Object mDraggablePanel;

	public UIDraggablePanel draggablePanel { get { return mDraggablePanel as UIDraggablePanel; } set { mDraggablePanel = value; } }

	void Start ()
	{
		if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}

	void OnPress (bool pressed)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
		{
			draggablePanel.Press(pressed);
		}
	}

	void OnDrag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
		{
			draggablePanel.Drag(delta);
		}
	}
}
