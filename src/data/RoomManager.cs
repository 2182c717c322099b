/*
 * Holds the room's quick-chat, expression and chat-history data behind a lazily created shared
 * instance, and passes chat and sound notifications to listeners through one string-keyed event
 * message. The constructor creates the message object and then calls rest(), which rebuilds every
 * collection from the static lists in GameConfig and UIString. rest() can be called again later to
 * reset the room. setChatHisData records sent and received quick-chat lines and broadcasts them.
 * The lookup methods convert between names and positions in the static lists, and CustomComparer
 * orders quick-chat entries by the number before their first underscore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Elvevex.Events;
using game;

namespace data
{
    /// <summary>
    /// 房间管理
    /// </summary>
    public class RoomManager
    {
        #region feilds
        /// <summary>
        /// chat列表
        /// </summary>
        private Dictionary<int, ChatExpressData> chatDict;

        /// <summary>
        /// express列表
        /// </summary>
        private Dictionary<int, ChatExpressData> expressDict;

        /// <summary>
        /// chat历史列表
        /// </summary>
       private List<ChatHisData> chatHisList;

        /// <summary>
        /// 表情排序后的存放列表
        /// </summary>
        private List<List<string>> expressList;
        
        /// <summary>
        /// 声音播放数据
        /// </summary>
        private SoundPlayData soundPlayData;
        
        /// <summary>
        /// 事件消息
        /// </summary>
        private EventMessage<string> _message;

        /// <summary>
        /// instance
        /// </summary>
        private static RoomManager Instance;
        #endregion

        /// <summary>
        /// 构造
        /// </summary>
        public RoomManager()
        {
            // The message object is created before rest() and rest() never replaces it, so
            // listeners added through Message stay attached across a reset.
            _message = new EventMessage<string>();
            rest();
        }

        /// <summary>
        /// 事件管理
        /// </summary>
          public Elvevex.Events.EventMessage<string> Message
          {
              get
              {
                  return _message;
              }
          }


        /// <summary>
        /// 恢复
        /// </summary>
        public void rest()
        {
            // A fresh SoundPlayData becomes the default that the one-argument BoardcastSoundEffect
            // overload passes.
            soundPlayData = new SoundPlayData();

            //room chat
            if (chatDict != null)
            {
                // Clearing before replacing also empties any dictionary a caller got earlier from
                // getChatDict, so old references don't keep stale entries.
                chatDict.Clear();
            }
            // initRoomChat assigns a new dictionary and fills it from the quick-chat list.
            initRoomChat();

            //room express
            if (expressDict != null)
            {
                // The old dictionary is emptied and a new empty one takes its place; nothing in
                // this class adds entries to the expression dictionary.
                expressDict.Clear();
            }
            expressDict = new Dictionary<int, ChatExpressData>();

            //room chatHis
            if (chatHisList != null)
            {
                chatHisList.Clear();
            }
            chatHisList = new List<ChatHisData>();
            
            //expressList
            if (expressList != null)
            {
                expressList.Clear();
            }
            expressList = new List<List<string>>();
            // Splits the expression names into rows of three, with any remainder in a last short
            // row. For 7 names, rowNum is 2 and colNum is 1, which gives rows [0,1,2], [3,4,5] and
            // [6]. The integer division already truncates, so Convert.ToInt32 changes nothing.
            string[] express = GameConfig.EXPRESS_LIST;
            int rowNum = System.Convert.ToInt32(express.Length / 3);
            int colNum = express.Length % 3;
            for (int i = 0; i < rowNum; i++)
            {
                List<string> tempList = new List<string>();
                // Each stored entry is the expression name followed by " 00".
                for (int j = 0; j < 3; j++)
                {
                    //设置表情播放时间
                    tempList.Add(express[i * 3 + j] + " 00");
                }
                expressList.Add(tempList);
            }
            // A last row is added only for a non-empty remainder, so a count divisible by three
            // gives only full rows.
            if (colNum > 0)
            {
                List<string> tempList = new List<string>();
                for (int i = 0; i < colNum; i++)
                {
                    //设置表情播放时间
                    tempList.Add(express[3 * rowNum+ i] + " 00");
                }
                expressList.Add(tempList);
            }
        }
        /// <summary>
        /// 设置聊天记录数据
        /// </summary>
        /// <param name="type">类型：发送或接受</param>
        /// <param name="userMid">远程发送的userMid</param>
        /// <param name="content">快捷语或表情的名称</param>
        /// <param name="id">快捷语或表情的对应的ID</param>
        public void setChatHisData(GameConfig.EXCHANGE_TYPE type, int userMid, string content, int id = 0)
        {
            // Every call builds a record, but only TALK and SELF_TALK are kept in the history.
            // EXPRESS is only broadcast, and any other type does nothing.
            ChatHisData hisData;
            hisData = new ChatHisData();
            hisData.useMid = userMid;
            hisData.id = id;
            hisData.content = content;
            if (type == GameConfig.EXCHANGE_TYPE.TALK)//接受的快捷语
            {
                if (chatHisList == null)
                {
                     chatHisList = new List<ChatHisData>();
                }
                chatHisList.Add(hisData);
                // Listeners of EVENT_UI_CLICK_CHAT receive the exchange type together with the
                // record, so one handler can tell received, sent and expression messages apart.
                _message.Boardcast(GameConfig.EVENT_UI_CLICK_CHAT, GameConfig.EXCHANGE_TYPE.TALK,hisData);
            }
            else if (type == GameConfig.EXCHANGE_TYPE.SELF_TALK)//发送的快捷语
            {
                if (chatHisList == null)
                {
                    chatHisList = new List<ChatHisData>();
                }
                chatHisList.Add(hisData);
                _message.Boardcast(GameConfig.EVENT_UI_CLICK_CHAT, GameConfig.EXCHANGE_TYPE.SELF_TALK, hisData);
            }
            else if (type == GameConfig.EXCHANGE_TYPE.EXPRESS)//表情
            {
                _message.Boardcast(GameConfig.EVENT_UI_CLICK_CHAT, GameConfig.EXCHANGE_TYPE.EXPRESS, hisData);
            }
        }

        /// <summary>
        /// 声音播放
        /// </summary>
        /// <param name="gameSound"></param>
        /// <param name="spD"></param>
        public void BoardcastSoundEffect(GameConfig.GAME_SOUND gameSound, SoundPlayData spD)
        {
            // Sent on EVENT_UI_SOUND with the sound id and its playback settings.
            _message.Boardcast<GameConfig.GAME_SOUND, SoundPlayData>(GameConfig.EVENT_UI_SOUND, gameSound, spD);
        }
        ///<summary>
        ///声音播放默认数据
        ///</summary>
        ///<param name="gameSound"></param>
        public void BoardcastSoundEffect(GameConfig.GAME_SOUND gameSound)
        {
            // Uses the shared default built in rest(), so every caller of this overload passes the
            // same object until the next reset.
            BoardcastSoundEffect(gameSound, soundPlayData);
        }
        //[get]获取快捷语字典
        public Dictionary<int, ChatExpressData> getChatDict
        {
            get
            {
                // The lazy creation in these getters takes effect only while the field is null;
                // after construction, rest() has already set all four collections.
                if (chatDict == null)
                {
                    chatDict = new Dictionary<int, ChatExpressData>();
                }
                return chatDict;
            }
        }
        //[get]获取表情字典
        public Dictionary<int, ChatExpressData> getExpressDict
        {
            get
            {
                if (expressDict == null)
                {
                    expressDict = new Dictionary<int, ChatExpressData>();
                }
                return expressDict;
            }
        }
        //[get]发送的聊天记录数组
        public List<ChatHisData> getChatHisList
        {
            get
            {
                if (chatHisList == null)
                {
                    chatHisList = new List<ChatHisData>();
                }
                return chatHisList;
            }
        }
        //[get]表情播放数组
        public  List<List<string>> getExpressList
        {
            get
            {
                if (expressList == null)
                {
                    expressList = new List<List<string>>();
                }
                return expressList;
            }
        }
        /// <summary>
        /// 通过名字来获取表情的ID
        /// </summary>
        /// <param name="preName"></param>
        /// <returns></returns>
        public int getExpressID(string preName)
        {
            string[] express = GameConfig.EXPRESS_LIST;
            int index=0;
            // Returns the position of the first entry that ends with preName, or -1 if none does.
            // Because this is a suffix match, a name that is the tail of an earlier entry resolves
            // to that earlier entry.
            foreach (string str in express)
            {
                if (str.EndsWith(preName))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
        /// <summary>
        /// 通过ID来获取表情的名字
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string getExpressPreName(int id)
        {
            string[] express = GameConfig.EXPRESS_LIST;
            // Only the upper bound is checked; an id past the last entry yields string.Empty.
            if (express.Length-1 >= id)
            {
                return express[id];
            }
            return string.Empty;
        }
        /// <summary>
        /// 通过快捷语来获取快捷语的ID
        /// </summary>
        /// <param name="strChat"></param>
        /// <returns></returns>
        public int getQuickChatID(string strChat)
        {
            string[] chatStrArray = UIString.ROOM_CHAT_LIST;
            int index = 0;
            // The index returned is a position in the unsorted UIString.ROOM_CHAT_LIST, not a key
            // of the chat dictionary, whose keys follow numeric sort order.
            foreach (string str in chatStrArray)
            {
                if (str.EndsWith(strChat))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
        /// <summary>
        /// 通过快捷语的ID来获取快捷语
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string getQuickChatString(int id)
        {
            string[] chatStrArray = UIString.ROOM_CHAT_LIST;
            // Same upper-bound-only check as getExpressPreName, returning string.Empty for an id
            // past the end.
            if (chatStrArray.Length-1 >= id)
            {
                return chatStrArray[id];
            }
            return string.Empty;
        }
        /// <summary>
        /// 构造快捷语字典
        /// </summary>
        private void initRoomChat()
        {
            chatDict = new Dictionary<int, ChatExpressData>();
            int roomNum = UIString.ROOM_CHAT_LIST.Length;
            // A copy is sorted so that the shared UIString.ROOM_CHAT_LIST keeps its original
            // order, which getQuickChatID and getQuickChatString index into.
            string[] roomStrArray = new string[roomNum];
            System.Array.Copy(UIString.ROOM_CHAT_LIST, roomStrArray, roomNum);
            System.Array.Sort(roomStrArray, new CustomComparer());
            string chatStr;
            for (int j = 0, jLength = roomStrArray.Length; j < jLength; j++)
            {
                ChatExpressData chatData;
                chatData = new ChatExpressData();
                chatStr = roomStrArray[j];
                // Each entry is split as "number_text": the number becomes the data id and the
                // text becomes its content. Text after a second underscore is dropped, and a
                // non-numeric prefix makes Convert.ToInt32 throw.
                string[] strArray = chatStr.Split('_');
                chatData.id = System.Convert.ToInt32(strArray[0]);
                chatData.content = strArray[1];
                // Keys are 1-based positions in sorted order. Entries "3_a" and "1_b" sort to
                // "1_b", "3_a", giving key 1 → id 1 and key 2 → id 3.
                chatDict.Add(j + 1, chatData);
            }
        }
        /// <summary>
        /// 单例
        /// </summary>
        public static RoomManager ShareInstance
        {
            get
            {
                // Created on first access, which is also when the constructor's rest() first runs.
                if (Instance == null)
                {
                    Instance = new RoomManager();
                }
                return Instance;
            }
        }
    }

    /// <summary>
    /// 排序算法
    /// </summary>
    public class CustomComparer : IComparer
    {
        /// <summary>
        /// Compares only the integer before the first underscore, so "2_x" comes before "10_y",
        /// where a plain string compare would reverse them. Equal numbers return 0, and Array.Sort
        /// does not keep such entries in their input order.
        /// </summary>
        public int Compare(object x, object y)
        {
            string xStr = (string)x;
            string yStr = (string)y;
            string[] xArray = xStr.Split('_');
            string[] yArray = yStr.Split('_');
            int xNumb = System.Convert.ToInt32(xArray[0]);
            int yNumb = System.Convert.ToInt32(yArray[0]);
            if (xNumb > yNumb)
            {
                return 1;
            }
            else if (xNumb < yNumb)
            {
                return -1;
            }
            return 0;
        }
    }

}
