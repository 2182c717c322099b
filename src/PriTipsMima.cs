/*
 * Body of the password tip. show clears the input, then either sets the message and takes the
 * background's x scale from uiLabel.sprite.x, or deactivates both the label and the background
 * when isShowTips is false.
 */
using UnityEngine;

public class PriTipsMima : MonoBehaviour
{
    public UIInput uiInput;
    public UILabel uiLabel;
    public UISlicedSprite uiSliceSpri;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show(string message,bool isShowTips = true)
    {
        uiInput.text = string.Empty;
        if (isShowTips)
        {
            uiLabel.text = message;
            Vector3 scale = uiSliceSpri.transform.localScale;
            uiSliceSpri.transform.localScale = new Vector3(uiLabel.sprite.x, scale.y, scale.z);
        } else
        {
            NGUITools.SetActive(uiLabel.gameObject, false);
            NGUITools.SetActive(uiSliceSpri.gameObject, false);
        }
        
    }

}
