using System.Collections;
namespace data{
	/// <summary>
	/// Sorts descending by money, then level, then wintimes; returns 0 when all three are equal.
	/// </summary>
	public class MoneyCompare:IComparer{
		public int Compare(object obX,object ob)
		{
			RankItemMoneyData  a = obX as RankItemMoneyData;
			RankItemMoneyData  b = ob as RankItemMoneyData;

			if(a.money>b.money)
			{
				return -1;
			}else if(a.money == b.money){
				if(a.level>b.level)
				{
					return -1;
				}else if(a.level == b.level)
				{
					if(a.wintimes>b.wintimes)
					{
						return -1;
					}else if(a.wintimes == b.wintimes)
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
