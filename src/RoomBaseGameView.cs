using UnityEngine;

/// <summary>
/// Base of the room views. UIControl drives it: initFace once the view is loaded, uiControlInit
/// when a game (re)starts, onUpDate every frame and gameDestroy on leaving. uiPanel holds the
/// pop-ups a room view opens; uiCamera is the UI camera its touch handling reads.
/// </summary>
public class RoomBaseGameView : MonoBehaviour
{
    [HideInInspector]
    public GameObject uiPanel;
    [HideInInspector]
    public Camera uiCamera;

    public virtual void initFace()
    {
        if (uiPanel == null)
        {
            uiPanel = gameObject;
        }
        // A prefab cannot hold the scene's camera, so it is looked up here.
        Camera camera = UIManager.Instance.CCamera;
        if (camera != null)
        {
            uiCamera = camera;
        }
    }

    public virtual void uiControlInit()
    {
    }

    public virtual void onUpDate()
    {
    }

    public virtual void gameDestroy()
    {
    }
}
