// Stand-in for NGUI 2.x UIPanel: holds only what the game calls. Nothing is drawn.
using UnityEngine;

/// <summary>
/// Holds the alpha of everything under it and its clip rectangle (center x, y and size z, w in
/// the panel's local units; zero size means no clipping).
/// </summary>
public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector4 mClipRange = Vector4.zero;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
}
