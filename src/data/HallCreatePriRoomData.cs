/*
 * Reply to private-room creation: success flag, room id and error code.
 */
namespace data{
	public struct HallCreatePriRoomData{
		// 0创建成功，1未创建成功
		public int createSucc;
// 房间ID
		public int roomID;
// 错误码 
		public int errorCode;
    
	}
}
