using System.Collections;

namespace data{
	/// <summary>
	/// Sorts descending by level, then cmoney, then clearTimes; never returns 0, so equal items
	/// compare as 1 both ways.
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
