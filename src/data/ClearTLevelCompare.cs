using System.Collections;

namespace data{
	/// <summary>
	/// Sorts descending by level, then cmoney, then clearTimes; returns 0 when all three
	/// are equal.
	/// </summary>
	public class ClearTLevelCompare:IComparer{
		public int Compare(object obX,object ob)
		{
			RankItemDailyQTlData  a = obX as RankItemDailyQTlData;
			RankItemDailyQTlData  b = ob as RankItemDailyQTlData;
		
			if(a.level>b.level)
			{
				return -1;
			}else if(a.level == b.level){
				if(a.cmoney>b.cmoney)
				{
					return -1;
				}else if(a.cmoney == b.cmoney)
				{
					if(a.clearTimes > b.clearTimes)
					{
						return -1;
					}else if(a.clearTimes == b.clearTimes)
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
