/*
 * Holds the batch size limit and the numeric ids of the statistics events that
 * StatisticsEventControl.setEventData adds to its batch.
 */
namespace data{
	public class StatisticsEventConfig {
		/// <summary>
		/// Character count at or above which the pending event string is sent before the next id is
		/// appended.
		/// </summary>
		public static int MAX_LENGHT = 1024;

		/// <summary>
		/// The ids are not in one block per group. For example, the shop events use 1, 2 and 12 to
		/// 17, and the rank events use 3 to 11.
		/// </summary>
		public static int EVENT_SHOP_SHOPBTN = 1;
		public static int EVENT_SHOP_BANKRUPTCY = 2;
		public static int EVENT_SHOP_SELFINFOMATION = 12;
		public static int EVENT_SHOP_EVERYDAY = 13;
		public static int EVENT_SHOP_TASK = 14;
		public static int EVENT_SHOP_HELP = 15;
		public static int EVENT_SHOP_ACTIVE = 16;
		public static int EVENT_SHOP_NOMONEY = 17;
		

		public static int EVENT_RANK_RANKBTN = 3;
		public static int EVENT_RANK_CLEARTABLE = 4;
		public static int EVENT_RANK_ALLRANK = 5;
		public static int EVENT_RANK_CLEARTABLE_LEVEL = 6;
		public static int EVENT_RANK_CLEARTABLE_TIMES = 7;
		public static int EVENT_RANK_CLEARTABLE_WMONEY = 8;
		public static int EVENT_RANK_ALL_LEVEL = 9;
		public static int EVENT_RANK_ALL_MONEY = 10;
		public static int EVENT_RANK_ALL_WINRATE = 11;

		public static int EVENT_BOYAAID_SHOWFACE = 18;
		public static int EVENT_BOYAAID_REGISTBOYAAID = 19;
		public static int EVENT_BOYAAID_HAVEBOYAAID = 20;
		public static int EVENT_BOYAAID_CLOSEFACE = 21;

		public StatisticsEventConfig () {
		
		}
	}
}
