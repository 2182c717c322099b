/*
 * Turns a flat server array into stacked number bands keyed by multiple. Even entries give a
 * band's width and odd entries its multiple, and TemporaryData.judgeData tests a number against
 * one band.
 */
using System.Collections;
using UnityEngine;
using data;

namespace data
{
	public class TemporaryData
	{
		public int multiple;
		public int upTemporary;
		public int downTemporary;
		
		public TemporaryData()
		{
		}
		
		public void setData(int multiple, int upTemporary, int downTemporary)
		{
			this.multiple = multiple;
			this.upTemporary = upTemporary;
			this.downTemporary = downTemporary;
		}
		
		public bool judgeData(int randomNum)
		{
			// The band is open at the bottom and closed at the top: with upTemporary 10 and
			// downTemporary 40, 10 fails and 40 passes.
			if(randomNum <= downTemporary && randomNum > upTemporary){
				return true;
			}
			return false;
		}
	}
	
	public class StarActivitiesManager
	{
		public bool hasStar = false;
		public NoSortHashTable temporaryHash = new NoSortHashTable();
		public StarActivitiesManager()
		{}

		public void setTemporaryData(int intHasStar, int[] stars)
		{
			temporaryHash.Clear();
			if(intHasStar > 0){
				hasStar = true;
				TemporaryData tDat = null;
				int tUp = 0;
				// Example: stars {10, 2, 30, 5} with intHasStar 4 gives band (0,10] for multiple 2
				// and (10,40] for multiple 5. An odd count leaves the last band unstored, and a
				// repeated multiple overwrites the earlier band.
				for(int i=0;i<intHasStar;i++){
					if(i%2 == 0){
						tDat = new TemporaryData();
						tDat.upTemporary = tUp;
						tDat.downTemporary = stars[i] + tUp;
						tUp = tDat.downTemporary;
					}else{
						if(tDat != null){
							tDat.multiple = stars[i];
						}
						if(tDat != null){
							if(temporaryHash.ContainsKey(tDat.multiple)){
								temporaryHash[tDat.multiple] = tDat;
							}else{
								temporaryHash.Add(tDat.multiple, tDat);
							}
						}
					}
				}
			}else{
				hasStar = false;
			}
		}
	}
}
