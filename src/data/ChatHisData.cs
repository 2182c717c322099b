namespace data{
/// <summary>
/// Despite its name, id holds the chat type: 1 for text, 2 for emoticon.
/// </summary>
public struct ChatHisData{
	// 当前发送信息用户mid
	public int useMid;
	// 聊天类型  1 文字聊天 2 表情
	public int id	;
	// 聊天内容
	public string content;
}
}
