/*
 * Static fields shared through the class, empty or zero by default, plus isChangeUserData starting
 * false.
 */
namespace data
{
	public class PlayInfoConfig
	{
		public static string nameWhile = string.Empty;
		public static string iconWhile = string.Empty;
		public static int	sexWhile = 0;
		public static string addressWhile = string.Empty;
		public static string signature = string.Empty;
		public static bool isChangeUserData = false;
		
		public PlayInfoConfig ()
		{
			
		}
	}
}
