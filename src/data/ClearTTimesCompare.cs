using System.Collections;
namespace data{
	/// <summary>
	/// Sorts descending by clearTimes, then cmoney, then level; returns 0 when all three are equal.
	/// </summary>
	public class ClearTTimesCompare:IComparer{
		public int Compare(object obX,object ob)
		{
			RankItemDailyQTData  a = obX as RankItemDailyQTData;
			RankItemDailyQTData  b = ob as RankItemDailyQTData;
		
			if(a.clearTimes>b.clearTimes)
			{
				return -1;
			}else if(a.clearTimes == b.clearTimes){
				if(a.cmoney>b.cmoney)
				{
					return -1;
				}else if(a.cmoney == b.cmoney)
				{
					if(a.level > b.level)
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
