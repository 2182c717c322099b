using UnityEngine;

/// <summary>
/// Speech bubble and expression beside a player's seat in the room. Each shows for a few seconds;
/// a new message restarts the time.
/// </summary>
public class RoomChatUInfoView : MonoBehaviour
{
    public GameObject talkGO;
    public UILabel talkLabel;
    public UISprite expressSpr;

    private const float SHOW_TIME = 3f;

    void Awake()
    {
        NGUITools.SetActive(talkGO, false);
        NGUITools.SetActive(expressSpr.gameObject, false);
    }

    /// <summary>
    /// id is the sound type sent with the phrase and sex the speaker's; the bubble shows the text
    /// alone.
    /// </summary>
    public void showTalk(string content, int id, int sex)
    {
        CancelInvoke("hideTalk");
        talkLabel.text = content;
        NGUITools.SetActive(talkGO, true);
        Invoke("hideTalk", SHOW_TIME);
    }

    /// <summary>
    /// content is an expression name from GameConfig.EXPRESS_LIST; its first frame is the sprite
    /// named content + " 00", as in the expression list.
    /// </summary>
    public void showExpress(string content)
    {
        CancelInvoke("hideExpress");
        expressSpr.spriteName = content + " 00";
        NGUITools.SetActive(expressSpr.gameObject, true);
        Invoke("hideExpress", SHOW_TIME);
    }

    public void gameDestroy()
    {
        CancelInvoke("hideTalk");
        CancelInvoke("hideExpress");
        talkGO = null;
        talkLabel = null;
        expressSpr = null;
    }

    private void hideTalk()
    {
        NGUITools.SetActive(talkGO, false);
    }

    private void hideExpress()
    {
        NGUITools.SetActive(expressSpr.gameObject, false);
    }
}
