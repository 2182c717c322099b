/*
 * Orders win-rate rows for the ranking, best first.
 */
using System.Collections;
namespace data{
	public class WinRateCompare:IComparer{
		public int Compare(object obX,object ob)
		{
			RankItemWinRateData  a = obX as RankItemWinRateData;
			RankItemWinRateData  b = ob as RankItemWinRateData;
		
			// Compares the raw win count; losetimes and fleetimes play no part. With wintimes 5
			// against 3, -1 puts a first. Ties fall to higher level, then higher money, and only
			// full equality gives 0. A null or non-row argument throws here.
			if(a.wintimes>b.wintimes)
			{
				return -1;
			}else if(a.wintimes == b.wintimes){
				if(a.level>b.level)
				{
					return -1;
				}else if(a.level == b.level)
				{
					if(a.money>b.money)
					{
						return -1;
					}else if(a.money == b.money)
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
