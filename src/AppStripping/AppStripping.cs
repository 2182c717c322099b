/*
 * Picks a room level for the current player from the money places. The player must afford the
 * first place; then places whose level range fits the player's level are gathered, and these are
 * scanned for one whose chip range fits the player's money. EventKey carries the result: 0 with no
 * player, -1 if too poor, -2 with no level match, -3 with no chip match, else place index plus
 * one.
 */
using System.Collections.Generic;
using Elvevex.Events;
namespace AppStripping
{
	public class AppStripping{
		static AppStripping instance = null;
        public static AppStripping ShareInstance{
			get{
				if(instance == null)
                    instance = new AppStripping();
				return instance;
			}
		}
		public IEventData<int> getRangeRoomLevel()
		{
			EventData<int,int> data = new EventData<int,int>();
			data.EventKey = 0;
			int roomLevel = 0;
			AppController appController = AppController.Instance;
			PlayerData pdata = appController.Player;
			if(pdata == null)
				return data;
			
			GamePlace place;
			long myMoney = pdata.Money;
			int myLevel = pdata.Level;
			GamePlace[] places = appController.XData.PlaceData.MoneyPlaces.ToArray();

            place = places[0];
            DebugUtils.Log ("getRangeRoomLevel myMoney="+myMoney+" myLevel="+myLevel +" places[0].MinChips="+place.MinChips, null);
            if (place.MinChips > myMoney) {		
				return new EventData<int,int>(){EventKey = -1};
			}
			
			List<int> levelList = new List<int> ();
			int count = places.Length, i = 0;
			for (i = 0; i < count; i++) {
				place = places [i];
				if(place.IsRangeLevel(myLevel))
					levelList.Add(i);
			}
			
			
			
			count = levelList.Count;
			if (count <= 0)
				return new EventData<int,int> () {
				EventKey = -2
			};
			
			// Scanning from the end returns the highest matching index: if indices 1 and 3 both
			// fit, roomLevel is 4.
			for(i = count - 1; i >= 0; i--){
				place = places[levelList[i]];
				if(place.IsRangeChips(myMoney)){
					roomLevel = levelList[i] + 1;
                    DebugUtils.Log ("find function roomLevel=" + roomLevel, null);
					return new EventData<int,int>(){EventKey = roomLevel};
				}
			}
			return new EventData<int,int>(){EventKey = -3, Data = place.PlaceId};
		}
	}
}
