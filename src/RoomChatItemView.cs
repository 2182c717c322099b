using UnityEngine;

/// <summary>
/// One line of the room chat panel: a preset phrase that is sent when tapped, or a history line
/// (tapping it does nothing).
/// </summary>
public class RoomChatItemView : MonoBehaviour
{
    public UILabel chatLabel;

    private bool isHis;
    private data.ChatExpressData chatData;

    private Color selfColor = new Color(0.4f, 0.86f, 0.39f);

    public void showDefault()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void showChat(data.ChatExpressData chat)
    {
        isHis = false;
        chatData = chat;
        NGUITools.SetActive(gameObject, true);
        chatLabel.text = chat.content;
        chatLabel.color = Color.white;
    }

    /// <summary>
    /// The local player's lines are marked "我" and coloured; the rival's are marked "对手".
    /// </summary>
    public void showChatHis(bool isSelf, data.ChatHisData his)
    {
        isHis = true;
        NGUITools.SetActive(gameObject, true);
        chatLabel.text = (isSelf ? "我：" : "对手：") + his.content;
        chatLabel.color = isSelf ? selfColor : Color.white;
    }

    /// <summary>
    /// Sends the phrase the same way as typed text: into the history, and as "2_text" when online.
    /// </summary>
    private void onClickItem()
    {
        if (isHis)
        {
            return;
        }
        SoundEffect.PlayBtnEffect();
        data.RoomManager.ShareInstance.setChatHisData(GameConfig.EXCHANGE_TYPE.SELF_TALK, GameConfig.selfPlayerData.Mid, chatData.content);
        if (GameConfig.isOnLineGame)
        {
            SocketManager.Instance.Sender.sendChatExp(2 + "_" + chatData.content);
        }
    }
}
