// Stand-in for NGUI 2.x UIWidget: holds only what the game calls. Nothing is drawn.
using UnityEngine;

/// <summary>
/// Base of sprites, labels and textures: a color (with its alpha) and a material. As in NGUI 2.x,
/// the widget's size is its transform's local scale times relativeSize.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }

	public virtual Material material { get { return mMat; } set { mMat = value; } }

	/// <summary>
	/// Size relative to the local scale: one for sprites.
	/// </summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>
	/// Rounds the local position and scale to whole units.
	/// </summary>
	public virtual void MakePixelPerfect ()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.RoundToInt(pos.x);
		pos.y = Mathf.RoundToInt(pos.y);
		pos.z = Mathf.RoundToInt(pos.z);
		t.localPosition = pos;

		Vector3 ls = t.localScale;
		t.localScale = new Vector3(Mathf.RoundToInt(ls.x), Mathf.RoundToInt(ls.y), 1f);
	}
}
