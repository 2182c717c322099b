/*
 * Plain holder for one notice: id, flag, text fields defaulting to "test", and isHadCallPhp.
 */
namespace data
{
	public class NoticeData
	{
		public bool isHadCallPhp;
		public int id;
		public int flag;
		
		public string title = "test";
		public string date = "test";
		public string summary = "test";
		public string mainBody = "test";
		public string organization = "test";
		
		public NoticeData ()
		{
		}
	}
}
