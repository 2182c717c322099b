/*
 * Holds private-room data and sorting. PrivateRoomData parses one server row, and PriRoomManager
 * keeps the parsed rooms. The manager filters them by player count or level, sorts them with one
 * of five comparers, and rebuilds roomDataHash keyed by room ID from the sorted result. Each
 * comparer orders by one primary key and breaks ties with the other keys in a fixed chain. Its
 * index fields are sign multipliers: 1 keeps that key ascending and -1 reverses it.
 */
using UnityEngine;
using System.Collections;

    namespace data
    {
    /// <summary>
    /// Orders by userCount, then roomName length, then level, then passwardJudge. Both arguments
    /// must be PrivateRoomData with a non-null roomName. With renshuIndex 1, a room of 3 players
    /// against one of 2 returns 1 and sorts after it; with -1 it sorts before.
    /// </summary>
    public class PriRoomCountCompare : IComparer
        {
            public int idIndex = 1;
            public int nameIndex = 1;
            public int dichouIndex = 1;
            public int renshuIndex = 1;
            public int mimaIndex = 1;

            public int Compare(object obX, object ob)
            {
                PrivateRoomData x = obX as PrivateRoomData;
                PrivateRoomData y = ob as PrivateRoomData;
                int xNameLength = x.roomName.Length;
                int yNameLength = y.roomName.Length;
                if (x.userCount > y.userCount)
                    return renshuIndex;
                if (x.userCount == y.userCount)
                {
                    if (xNameLength > yNameLength)
                        return nameIndex;
                    if (xNameLength == yNameLength)
                    {
                        if (x.level > y.level)
                            return dichouIndex;
                        if (x.level == y.level)
                        {
                            if (x.passwardJudge > y.passwardJudge)
                                return mimaIndex;
                            else if (x.passwardJudge == y.passwardJudge)
                                return 0;
                            else
                                return -mimaIndex;
                        }
                        else
                            return -dichouIndex;
                    }
                    else
                        return -nameIndex;
                }
                else
                    return -renshuIndex;
            }

        }
    /// <summary>
    /// Orders by roomId alone, scaled by idIndex; no other field affects the result.
    /// </summary>
    public class PriRoomIDCompare : IComparer
        {
            public int idIndex = 1;
            public int nameIndex = 1;
            public int dichouIndex = 1;
            public int renshuIndex = 1;
            public int mimaIndex = 1;

            public int Compare(object obX, object ob)
            {
                PrivateRoomData x = obX as PrivateRoomData;
                PrivateRoomData y = ob as PrivateRoomData;
                int xNameLength = x.roomName.Length;
                int yNameLength = y.roomName.Length;
                if (x.roomId > y.roomId)
                    return idIndex;
                else if (x.roomId == y.roomId)
                    return 0;
                else
                    return -idIndex;
            }

        }
    /// <summary>
    /// Orders by level, then roomName length, then userCount, then passwardJudge. E.g. with
    /// dichouIndex -1, higher levels come first.
    /// </summary>
    public class PriRoomLevelCompare : IComparer
        {
            public int idIndex = 1;
            public int nameIndex = 1;
            public int dichouIndex = 1;
            public int renshuIndex = 1;
            public int mimaIndex = 1;

            public int Compare(object obX, object ob)
            {
                PrivateRoomData x = obX as PrivateRoomData;
                PrivateRoomData y = ob as PrivateRoomData;
                int xNameLength = x.roomName.Length;
                int yNameLength = y.roomName.Length;
                if (x.level > y.level)
                    return dichouIndex;
                if (x.level == y.level)
                {
                    if (xNameLength > yNameLength)
                        return nameIndex;
                    if (xNameLength == yNameLength)
                    {
                        if (x.userCount > y.userCount)
                            return renshuIndex;
                        if (x.userCount == y.userCount)
                        {
                            if (x.passwardJudge > y.passwardJudge)
                                return mimaIndex;
                            else if (x.passwardJudge == y.passwardJudge)
                                return 0;
                            else
                                return -mimaIndex;
                        }
                        else
                            return -renshuIndex;
                    }
                    else
                        return -nameIndex;
                }
                else
                    return -dichouIndex;
            }

        }
    /// <summary>
    /// Orders by passwardJudge, then roomName length, then level, then userCount. With mimaIndex 1,
    /// rooms without a password (0) come first.
    /// </summary>
    public class PriRoomMimaCompare : IComparer
        {
            public int idIndex = 1;
            public int nameIndex = 1;
            public int dichouIndex = 1;
            public int renshuIndex = 1;
            public int mimaIndex = 1;

            public int Compare(object obX, object ob)
            {
                PrivateRoomData x = obX as PrivateRoomData;
                PrivateRoomData y = ob as PrivateRoomData;
                int xNameLength = x.roomName.Length;
                int yNameLength = y.roomName.Length;

                if (x.passwardJudge > y.passwardJudge)
                    return mimaIndex;
                if (x.passwardJudge == y.passwardJudge)
                {
                    if (xNameLength > yNameLength)
                        return nameIndex;
                    if (xNameLength == yNameLength)
                    {
                        if (x.level > y.level)
                            return dichouIndex;
                        if (x.level == y.level)
                        {
                            if (x.userCount > y.userCount)
                                return renshuIndex;
                            if (x.userCount == y.userCount)
                                return 0;
                            else
                                return -renshuIndex;
                        }
                        else
                            return -dichouIndex;
                    }
                    else
                        return -nameIndex;
                }
                else
                    return -mimaIndex;
            }

        
        }
    /// <summary>
    /// Compares the length of roomName, not its characters, and breaks ties by level, userCount and
    /// passwardJudge. E.g. with nameIndex 1, a 3-character name sorts before a 5-character one.
    /// </summary>
    public class PriRoomNameCompare : IComparer
        {
            public int idIndex = 1;
            public int nameIndex = 1;
            public int dichouIndex = 1;
            public int renshuIndex = 1;
            public int mimaIndex = 1;
            
            public int Compare(object obX, object ob)
            {
                PrivateRoomData x = obX as PrivateRoomData;
                PrivateRoomData y = ob as PrivateRoomData;
                int xNameLength = x.roomName.Length;
                int yNameLength = y.roomName.Length;
                if (x.roomName.Length > y.roomName.Length)
                    return nameIndex;
                if (xNameLength == yNameLength)
                {
                    if (x.level > y.level)
                        return dichouIndex;
                    if (x.level == y.level)
                    {
                        if (x.userCount > y.userCount)
                            return renshuIndex;
                        if (x.userCount == y.userCount)
                        {
                            if (x.passwardJudge > y.passwardJudge)
                                return mimaIndex;
                            else if (x.passwardJudge == y.passwardJudge)
                                return 0;
                            else
                                return -mimaIndex;
                        }
                        else
                            return -renshuIndex;
                    }
                    else
                        return -dichouIndex;
                }
                else
                    return -nameIndex;
            }

        }
    /// <summary>
    /// Static values shared by all callers. DICHOU_ITEMS_NUM sets how many entries PriRoomManager
    /// builds in roomDichouHash.
    /// </summary>
    public class PriRoomConfig
    {
        public static int FIRST_INDEX = 1;
        public static int ID_INDEX = 1;
        public static int NAME_INDEX = 1;
        public static int DICHOU_INDEX = 1;
        public static int RENSHU_INDEX = 1;
        public static int MIMA_INDEX = 1;
        public static int USER_MOST_COUNT = 2;
        public static int DICHOU_PLACE = 1;       
        public static int DICHOU_ITEMS_NUM = 4;       
		public static int CURRENT_ITEM = 1;
        public static string CURRENT_ROOM_NAME = string.Empty;
        public static string CURRENT_ROOM_MIMA = string.Empty;
        /// <summary>
        /// Maps levels 1 to 4 to fixed texts and any other level to level times 100; e.g. 3 gives
        /// "500", 7 gives "700" and 0 gives "0".
        /// </summary>
        public static string createDiChouTxt(int level)
        {
            string result = string.Empty;
            switch (level)
            {
                case 1:
                    result = "50";
                    break;
                case 2:
                    result = "200";
                    break;
                case 3:
                    result = "500";
                    break;
                case 4:
                    result = "1000";
                    break;
                default:
                    result = "" + level*100;
                    break;
            }
            return result;
        }
	}
    /// <summary>
    /// A numbered text entry; PriRoomManager stores one per level in roomDichouHash.
    /// </summary>
    public class PrivateDiChuData
	{
        public int id = 0;
        public string content = string.Empty;
        public PrivateDiChuData() { }
        public void setData(int id, string content)
        {
            this.id = id;
            this.content = content;
        }
    }

	public class PrivateRoomData
	{
		
		public int roomId=0;
		public int serverId=0;
		public int createrId=0;
	    public int level=0;
        public int userCount=0;
        public string roomName=string.Empty;
        public string passward=string.Empty;
	    public int passwardJudge=0;//0:无密码 1:有密码
	    public int index=0;//此房间是第几条数据
	    
	    
	    
	    public PrivateRoomData(){}
	    
		/// <summary>
		/// Reads one server row by position: 0 room ID, 1 server ID, 2 creator ID, 3 level, 4 user
		/// count, 5 name, 6 password, 7 index. The row must hold at least eight items.
		/// passwardJudge is derived rather than read.
		/// </summary>
		public void setData(ArrayList list)
		{
	        roomId = System.Convert.ToInt32(list[0]);
	        serverId = System.Convert.ToInt32(list[1]);
	        createrId = System.Convert.ToInt32(list[2]);
	        level = System.Convert.ToInt32(list[3]);
	        userCount = System.Convert.ToInt32(list[4]);
	        roomName = System.Convert.ToString(list[5]);
	        passward = System.Convert.ToString(list[6]);
	        index = System.Convert.ToInt32(list[7]);
	        // Convert.ToString turns a null item into an empty string, so a null password also
	        // gives passwardJudge 0.
	        if (string.IsNullOrEmpty(passward))
	            passwardJudge = 0;
	        else
	            passwardJudge = 1;
	    }
	}

    public class PriRoomManager
    {
	    /// <summary>
	    /// Set only by setLookForData and returned by lookForRoom.
	    /// </summary>
	    private PrivateRoomData lookforPrivateData;
        public PrivateRoomData currentWantEnterData;
        /// <summary>
        /// Set true by setData; nothing in this class clears it.
        /// </summary>
        public bool hasServerData=false;
        /// <summary>
        /// Main room list, replaced by setData and appended to by setLookForData.
        /// </summary>
        public ArrayList lists = new ArrayList();
		/// <summary>
		/// Room ID to room lookup. It is rebuilt by createHash and by setLookForData and reflects
		/// whichever of the two ran last.
		/// </summary>
		public NoSortHashTable roomDataHash=new NoSortHashTable();
		public NoSortHashTable roomDichouHash=new NoSortHashTable();
        
        public PriRoomManager()
        {
            createDiChouHash();
        }

        /// <summary>
        /// Rebuilds roomDichouHash with keys 1 to DICHOU_ITEMS_NUM. Each key holds the LangConfig
        /// text at 250 plus its zero-based position; with the default of 4, keys 1 to 4 use texts
        /// 250 to 253.
        /// </summary>
        private void createDiChouHash()
        {
            if (roomDichouHash != null)
            {
                roomDichouHash.Clear();
                roomDichouHash = new NoSortHashTable();
            }
            PrivateDiChuData tempPrivateDiChuData = null;
            for (int i = 0; i < PriRoomConfig.DICHOU_ITEMS_NUM; i++)
            {
                tempPrivateDiChuData = new PrivateDiChuData();

                tempPrivateDiChuData.setData(i+1,LangConfig.getString(250 + i));
            
				if (roomDichouHash.ContainsKey (i + 1)) {
					roomDichouHash [i + 1] = tempPrivateDiChuData;
				} else {
					roomDichouHash.Add (i + 1, tempPrivateDiChuData);
				}
            }
        }
		
		/// <summary>
		/// Replaces lists with one parsed PrivateRoomData per server row, in server order, and
		/// marks that server data has arrived. roomDataHash is not rebuilt until createHash runs.
		/// </summary>
		public void setData(ArrayList[] listsFromServer){
			hasServerData = true;
			lists = new ArrayList();
			
			PrivateRoomData tempPrivateRoomData = null;
			foreach(ArrayList list in listsFromServer){
				tempPrivateRoomData = new PrivateRoomData();
				tempPrivateRoomData.setData(list);
				lists.Add(tempPrivateRoomData);
			}
		}
	    
	    /// <summary>
	    /// Appends the searched room to lists and resets roomDataHash to hold only that room, which
	    /// lookForRoom later returns.
	    /// </summary>
	    public void setLookForData(PrivateRoomData privateRoomData){
	        if(lists== null)
	        {
			    lists = new ArrayList();
		    }
            lists.Add(privateRoomData);
            if (roomDataHash != null)
            {
                roomDataHash.Clear();
                roomDataHash = null;
            }
            roomDataHash = new NoSortHashTable();
            
            roomDataHash.Add(privateRoomData.roomId,privateRoomData);
            this.lookforPrivateData=privateRoomData;
	    }
	    
		/// <summary>
		/// Sorts the given list in place, so the caller's list is reordered and the same instance
		/// is returned. firstIndex picks the primary key: 0 ID, 1 name length, 2 level, 3 user
		/// count, 4 password flag. Any other value sorts as 1. Only the ID comparer receives
		/// idIndex.
		/// </summary>
		public ArrayList createHash(ArrayList lists,int firstIndex,int idIndex,int nameIndex,int dichouIndex,int renshuIndex, int mimaIndex)
		{
            if (roomDataHash != null)
            {
                roomDataHash.Clear();
                roomDataHash = null;
            }
            roomDataHash = new NoSortHashTable();
			switch (firstIndex)
			{
			    case 0:
                    // ArrayList.Sort is not stable, so rooms the comparer reports as equal may end
                    // up in any order.
                    lists.Sort(new PriRoomIDCompare() { idIndex = idIndex });
			        break;
                case 1:
                    lists.Sort(new PriRoomNameCompare() { nameIndex = nameIndex, dichouIndex = dichouIndex, renshuIndex = renshuIndex, mimaIndex = mimaIndex });
			        break;
                case 2:
					lists.Sort(new PriRoomLevelCompare(){nameIndex = nameIndex, dichouIndex = dichouIndex, renshuIndex = renshuIndex, mimaIndex = mimaIndex });
			        break;
                case 3:
                    lists.Sort(new PriRoomCountCompare() { nameIndex = nameIndex, dichouIndex = dichouIndex, renshuIndex = renshuIndex, mimaIndex = mimaIndex });
			        break;
                case 4:
                    lists.Sort(new PriRoomMimaCompare() { nameIndex = nameIndex, dichouIndex = dichouIndex, renshuIndex = renshuIndex, mimaIndex = mimaIndex });
			        break;
                default:
                    lists.Sort(new PriRoomNameCompare() { nameIndex = nameIndex, dichouIndex = dichouIndex, renshuIndex = renshuIndex, mimaIndex = mimaIndex });
			        break;
			}
			PrivateRoomData tempPrivateRoomData = null;
	        // roomDataHash is rebuilt from the sorted list. If two rooms share an ID, the one
	        // later in the sorted order wins.
	        for (int i = 0, num = lists.Count; i < num; i++)
	        {
                tempPrivateRoomData = (PrivateRoomData)lists[i];
	            if (!roomDataHash.ContainsKey(tempPrivateRoomData.roomId))
	            {
                    roomDataHash.Add(tempPrivateRoomData.roomId, tempPrivateRoomData);
	            }
	            else
	            {
                    roomDataHash[tempPrivateRoomData.roomId] = tempPrivateRoomData;
	            }
	        }
            
            
            
	        return lists;
	    }
	    
	    /// <summary>
	    /// Keeps rooms with strictly fewer players than userCount, e.g. userCount 4 keeps rooms of
	    /// 0 to 3 players. The kept rooms are then sorted and indexed through createHash. The input
	    /// list keeps its order because only the new list is sorted.
	    /// </summary>
	    public ArrayList choiseUserCountData(ArrayList lists, int userCount, int firstIndex, int idIndex, int nameIndex, int dichouIndex, int renshuIndex, int mimaIndex)
    	{	        
	        ArrayList newLists = new ArrayList();
	        ArrayList copyLists = (ArrayList)lists.Clone();
	        foreach(PrivateRoomData data in copyLists)
	        {
	            if(data.userCount < userCount)
	            {
                    newLists.Add(data);
	            }
	        }
	        return createHash(newLists,firstIndex,idIndex,nameIndex,dichouIndex,renshuIndex,mimaIndex);
	    }

		/// <summary>
		/// Keeps rooms whose level equals dichou, or every room when dichou is 0. The result is
		/// then sorted and indexed like choiseUserCountData.
		/// </summary>
		public ArrayList choiseDichouData(ArrayList lists, int dichou, int firstIndex, int idIndex, int nameIndex, int dichouIndex, int renshuIndex, int mimaIndex)
		{	        
			ArrayList newLists = new ArrayList();
			ArrayList copyLists = (ArrayList)lists.Clone();
			foreach(PrivateRoomData data in copyLists)
			{
				if(data.level == dichou || dichou==0)
				{
					newLists.Add(data);
				}
			}
			return createHash(newLists,firstIndex,idIndex,nameIndex,dichouIndex,renshuIndex,mimaIndex);
		}
	    
	    /// <summary>
	    /// Returns a new one-item list holding the room from setLookForData. Before that call the
	    /// single item is null.
	    /// </summary>
	    public ArrayList lookForRoom()
	    {
   
            ArrayList newLists = new ArrayList();
            newLists.Add(lookforPrivateData);
	        return newLists;
	    }
	    
	    
	}
}
