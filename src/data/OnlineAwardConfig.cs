/*
 * Static flags shared across views: timer finished and claim sent, for login and room.
 */
namespace data
{
	public class OnlineAwardConfig
	{
		public static bool LOGIN_COMPLETE=false;
		public static bool ROOM_COMPLETE;
		
		public static bool LOGIN_SEND_GET_AWARD;
		public static bool ROOM_SEND_GET_AWARD;
		
		public OnlineAwardConfig ()
		{
			
		}
	}
}
