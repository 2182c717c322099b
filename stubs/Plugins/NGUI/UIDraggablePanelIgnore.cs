// Stand-in for the game's own UIDraggablePanelIgnore (a copy of NGUI 2.x UIDraggablePanel):
// holds only what the game calls.
using UnityEngine;

/// <summary>
/// A draggable panel that takes no drags; only its scroll amount is set.
/// </summary>
public class UIDraggablePanelIgnore : IgnoreTimeScale
{
	public Vector3 scale = Vector3.one;

	public void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;

		UIPanel p = GetComponent<UIPanel>();
		if (p == null) p = gameObject.AddComponent<UIPanel>();
		UIDraggablePanel.ApplyDragAmount(transform, p, scale, x, y, updateScrollbars);
	}
}
