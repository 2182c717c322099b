using System.Collections;
namespace data{
	/// <summary>
	/// Sorts descending by level, then money, then wintimes; returns 0 when all three are equal.
	/// </summary>
	public class LevelCompare:IComparer{
		public int Compare(object obX,object ob)
		{
			RankItemLevelData  a = obX as RankItemLevelData;
			RankItemLevelData  b = ob as RankItemLevelData;

			if(a.level>b.level)
			{
				return -1;
			}else if(a.level == b.level){
				if(a.money>b.money)
				{
					return -1;
				}else if(a.money == b.money)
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
