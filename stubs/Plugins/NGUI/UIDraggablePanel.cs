// Stand-in for NGUI 2.x UIDraggablePanel (with the game's PressHandle, DragHandle and
// LateUpdateNoPress hooks): holds only what the game calls.
using UnityEngine;

/// <summary>
/// Moves a clipped panel's contents with drags (OnPress/OnDrag reach it through
/// UIDragPanelContents), keeps the momentum after release and springs the contents back inside
/// the clip range. Drag deltas are taken as local units.
/// </summary>
public class UIDraggablePanel : IgnoreTimeScale
{
	public bool restrictWithinPanel = true;
	public float momentumAmount = 35f;
	public Vector3 scale = Vector3.one;
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;

	UIPanel mPanel;
	bool mPressed = false;
	Vector3 mMomentum = Vector3.zero;
	bool mIgnoreCallbacks = false;

	protected UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				mPanel = GetComponent<UIPanel>();
				if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
			}
			return mPanel;
		}
	}

	void Start ()
	{
		if (horizontalScrollBar != null) horizontalScrollBar.onChange += OnScrollBar;
		if (verticalScrollBar != null) verticalScrollBar.onChange += OnScrollBar;
	}

	void OnScrollBar (UIScrollBar sb)
	{
		if (!mIgnoreCallbacks)
		{
			float x = (horizontalScrollBar != null) ? horizontalScrollBar.scrollValue : 0f;
			float y = (verticalScrollBar != null) ? verticalScrollBar.scrollValue : 0f;
			SetDragAmount(x, y, false);
		}
	}

	/// <summary>
	/// Scrolls so that x and y (0 to 1) of the contents' overhang lie left/top of the clip range.
	/// </summary>
	public virtual void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		DisableSpring();
		ApplyDragAmount(transform, panel, scale, x, y, updateScrollbars);
	}

	static internal void ApplyDragAmount (Transform t, UIPanel p, Vector3 scale, float x, float y, bool updateScrollbars)
	{
		Vector3 min, max;
		if (!NGUIMath.CalculateRelativeWidgetBounds(t, t, out min, out max)) return;
		if (min.x == max.x || min.y == max.y) return;

		Vector4 cr = p.clipRange;
		float hx = cr.z * 0.5f;
		float hy = cr.w * 0.5f;
		float left = min.x + hx;
		float right = max.x - hx;
		float bottom = min.y + hy;
		float top = max.y - hy;

		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);

		if (!updateScrollbars)
		{
			Vector3 pos = t.localPosition;
			if (scale.x != 0f) pos.x += cr.x - ox;
			if (scale.y != 0f) pos.y += cr.y - oy;
			t.localPosition = pos;
		}
		cr.x = ox;
		cr.y = oy;
		p.clipRange = cr;
	}

	public void DisableSpring ()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>
	/// Moves the contents by a local offset, and the clip range the opposite way.
	/// </summary>
	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition += relative;
		Vector4 cr = panel.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		panel.clipRange = cr;
	}

	/// <summary>
	/// Springs the contents back inside the clip range when they lie outside it.
	/// </summary>
	public void RestrictWithinBounds (bool instant)
	{
		Vector4 cr = panel.clipRange;
		if (cr.z <= 0f || cr.w <= 0f) return;

		Vector3 min, max;
		if (!NGUIMath.CalculateRelativeWidgetBounds(transform, transform, out min, out max)) return;

		Vector3 constraint = new Vector3(
			ConstrainOffset(min.x, max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f),
			ConstrainOffset(min.y, max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f), 0f);
		if (scale.x == 0f) constraint.x = 0f;
		if (scale.y == 0f) constraint.y = 0f;

		if (constraint.magnitude > 0.001f)
		{
			if (!instant)
			{
				SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
			}
			else
			{
				MoveRelative(constraint);
				mMomentum = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Offset that brings [min, max] inside [areaMin, areaMax]; contents larger than the area
	/// need only cover it.
	/// </summary>
	static float ConstrainOffset (float min, float max, float areaMin, float areaMax)
	{
		float contentSize = max - min;
		float areaSize = areaMax - areaMin;

		if (contentSize > areaSize)
		{
			float diff = contentSize - areaSize;
			areaMin -= diff;
			areaMax += diff;
		}

		float offset = 0f;
		if (min < areaMin) offset += areaMin - min;
		if (max > areaMax) offset -= max - areaMax;
		return offset;
	}

	/// <summary>
	/// Called by UIDragPanelContents on OnPress.
	/// </summary>
	public void Press (bool pressed)
	{
		if (enabled && NGUITools.GetActive(gameObject)) PressHandle(pressed);
	}

	public virtual void PressHandle (bool pressed)
	{
		mPressed = pressed;

		if (pressed)
		{
			mMomentum = Vector3.zero;
			DisableSpring();
		}
		else if (restrictWithinPanel)
		{
			RestrictWithinBounds(false);
		}
	}

	/// <summary>
	/// Called by UIDragPanelContents on OnDrag.
	/// </summary>
	public void Drag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject)) DragHandle(delta);
	}

	public virtual void DragHandle (Vector2 delta)
	{
		Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale);
		mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
		MoveRelative(offset);
	}

	void LateUpdate ()
	{
		float delta = UpdateRealTimeDelta();
		if (!mPressed) LateUpdateNoPress(delta);
	}

	/// <summary>
	/// Each frame while not pressed: moves the contents by the remaining momentum.
	/// </summary>
	public virtual void LateUpdateNoPress (float delta)
	{
		if (mMomentum.magnitude > 0.0001f)
		{
			MoveRelative(NGUIMath.SpringDampen(ref mMomentum, 9f, delta));
			if (restrictWithinPanel) RestrictWithinBounds(false);
		}
		else
		{
			mMomentum = Vector3.zero;
		}
	}
}
