using UnityEngine;

/// <summary>
/// Message-only tip body. PrivateRoomTips sets the title and closes it.
/// </summary>
public class PriTipsNoExit : MonoBehaviour
{
    public UILabel uiLabel;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show(string message)
    {
        uiLabel.text = message;
    }

   
}
