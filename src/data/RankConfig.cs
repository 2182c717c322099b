namespace data{
	/// <summary>
	/// Tab ids for the six ranking lists, with RANK_ITEM as the count of top places.
	/// </summary>
	public class RankConfig
	{
		public static int CURRENT_ITEM_LEVEL = 1;	//	京城排行榜
		public static int CURRENT_ITEM_MONEY = 2;	//	资产排行
		public static int CURRENT_ITEM_WINRATE = 3;	//	胜率排行
		public static int CURRENT_ITEM_QT_LEVEL = 4;	//	日常QT  通关关卡
		public static int CURRENT_ITEM_QT_TIMES = 5;	//	日常QT  通关次数
		public static int CURRENT_ITEM_QT_WIN_MONEY = 6;	// 日常QT 挑战赢取乾币

		/// <summary>
		/// Three top places, per the inline note.
		/// </summary>
		public static int RANK_ITEM = 3;	// 	前三名
	}
}
