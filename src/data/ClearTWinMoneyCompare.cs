using System.Collections;
namespace data{
	/// <summary>
	/// Sorts descending by cmoney, then clearTimes, then level; ties fully equal return 1.
	/// </summary>
	public class ClearTWinMoneyCompare:IComparer{
		public int Compare(object obX,object ob)
		{
			RankItemDailyQTWData  a = obX as RankItemDailyQTWData;
			RankItemDailyQTWData  b = ob as RankItemDailyQTWData;
		
			if(a.cmoney>b.cmoney)
			{
				return -1;
			}else if(a.cmoney == b.cmoney){
				if(a.clearTimes>b.clearTimes)
				{
					return -1;
				}else if(a.clearTimes == b.clearTimes)
				{
					if(a.level>b.level)
					{
						return -1;
					}else
					{
						return 1;
					}
				}else
				{
					return 1;
				}
			}else{
				return 1;
			}
		}
	}
}
