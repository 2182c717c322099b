/*
 * Pins a UI element to one of nine screen anchors, the edges, corners or center, plus an offset,
 * and runs in edit mode too. Start falls back to the parent when no Relative transform is set,
 * then calls setPosition. setPosition converts the anchor from screen pixels to world space
 * through the UI camera, then into the element's local space. setPosition is public and can be
 * called again after the screen or Relative changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UISmartLayout : MonoBehaviour
{
    public Transform Relative;
    public Side Align = Side.Center;
    public Vector2 Offset = Vector2.zero;
    
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }
    
    // Use this for initialization
    void Start ()
    {
        // setPosition needs Relative set; on a root object the parent is null too.
        if (Relative == null) {
            Relative = transform.parent;
        }
        setPosition ();
    }
    
    public void setPosition ()
    {
        // Screen coordinates start at the bottom left, so top anchors use Screen.height; e.g. on
        // 1280x720, Right is (1280, 360).
        Vector2 pos = Vector2.zero;
        switch (Align) {
            case Side.BottomLeft:
                pos = new Vector2 (0, 0);
                break;
            case Side.Left:
                pos = new Vector2 (0, Screen.height * 0.5f);
                break;
            case Side.TopLeft:
                pos = new Vector2 (0, Screen.height);
                break;
            case Side.Top:
                pos = new Vector2 (Screen.width * 0.5f, Screen.height);
                break;
            case Side.TopRight:
                pos = new Vector2 (Screen.width, Screen.height);
                break;
            case Side.Right:
                pos = new Vector2 (Screen.width, Screen.height * 0.5f);
                break;
            case Side.BottomRight:
                pos = new Vector2 (Screen.width, 0);
                break;
            case Side.Bottom:
                pos = new Vector2 (Screen.width * 0.5f, 0);
                break;
            case Side.Center:
                pos = new Vector2 (Screen.width * 0.5f, Screen.height * 0.5f);
                break;
        }
        Camera cm = getCamera ();
        Vector2 worldPos = cm.ScreenToWorldPoint (pos);
        // InverseTransformPoint removes Relative's scale; multiplying it back and adding
        // localPosition puts the point in the space Relative sits in. Rotation is not reapplied.
        // When Relative is the parent, the point is already in this element's local space.
        Vector2 relativePos = Relative.InverseTransformPoint (worldPos);
        if (Relative != transform.parent) {
            relativePos.x *= Relative.localScale.x;
            relativePos.y *= Relative.localScale.y;
            relativePos += (Vector2)Relative.localPosition;
        }
        // Offset is added in the final local space, after any scale correction.
        relativePos += Offset;
        transform.localPosition = new Vector3 (relativePos.x, relativePos.y, transform.localPosition.z);
    }

    private Camera getCamera ()
    {
        // Prefers UICamera.currentCamera, else looks up /UILayer/Camera; cm stays null if neither
        // exists.
        Camera cm = UICamera.currentCamera;
        if (cm == null) {
            GameObject camera = GameObject.Find ("/UILayer/Camera");
            if (camera != null) {
                cm = camera.GetComponent<Camera> ();
            }
        }
        return cm;
    }
}
