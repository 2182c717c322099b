/*
 * Fits an orthographic camera to the screen against the initWidth by initHeight design size and
 * publishes a scale factor in CameraRatio.
 */
using UnityEngine;

public class UISmartCamera : MonoBehaviour
{
    public int initWidth = 1280;
    public int initHeight = 720;

    public static float CameraRatio = 1;

    void Awake () 
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        float widthRatio = (float)screenWidth/initWidth;
        float heightRatio = (float)screenHeight/initHeight;
        float ratio = Mathf.Min (widthRatio, heightRatio);
        Camera cm = gameObject.GetComponent<Camera> ();
        if (cm.orthographic == false) {
            cm.orthographic = true;
        }
        cm.orthographicSize *= screenHeight / (ratio * initHeight);
        // When width limits the fit, CameraRatio takes the new orthographic size; otherwise it is
        // the extra width factor, e.g. 2560x1080 against 1280x720 gives ratio 1.5 and CameraRatio
        // 2560/1920 ≈ 1.33.
        if (ratio == widthRatio) {
            CameraRatio = cm.orthographicSize;
        } else {
            CameraRatio = screenWidth / (ratio * initWidth);
        }
    }
}
