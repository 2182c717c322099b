using System.Collections;
namespace data{
	/// <summary>
	/// Sorts descending by cmoney, then clearTimes, then level; returns 0 when all three are equal.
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
					}else if(a.level == b.level)
					{
						return 0;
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
