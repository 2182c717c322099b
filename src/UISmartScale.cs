using UnityEngine;

public class UISmartScale : MonoBehaviour
{
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start ()
    {
        // Relies on UISmartCamera.Awake having set CameraRatio; it multiplies, so running again
        // compounds.
        transform.localScale *= UISmartCamera.CameraRatio;
    }
}
