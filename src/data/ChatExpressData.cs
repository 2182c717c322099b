namespace data{
//   聊天发送的数据
public struct ChatExpressData{
	// 聊天方式
	public int type;
	// 内容ID
	public int id;
	// 聊天内容
	public string content;
	
}
}
