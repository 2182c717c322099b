/*
 * Holds the marquee queue that HorseRaceLamp consumes. System records (kind 1) are queued at once.
 * Other records wait in recordWhileList until setHRLarmXml has loaded text templates per honour
 * type. recordList is capped at MAX_RECORD (10).
 */
using System.Collections;

namespace data{
	public class HorseRaceLampConfig{
		
		public static int MAX_RECORD = 10;
		public static int SPEED = 160;
		public static float Time = 8;
		
		public static string getPlaceStr(int place)
		{
			string str = string.Empty;
			// Only the last digit counts: 12 gives 2 and string 87, while digits 0 and 5 to 9 give
			// an empty string.
			place = place%10;
			switch(place)
			{
			case 1:
				str = LangConfig.getString(86);
				break;
			case 2:
				str = LangConfig.getString(87);
				break;
			case 3:
				str = LangConfig.getString(88);
				break;
			case 4:
				str = LangConfig.getString(89);
				break;
			}
			return str;
		}
	}
	
	public class HorseRaceLampManager
	{
		public bool isXmlComplete = false;
		public Hashtable frameHash = new Hashtable();
		public ArrayList recordList = new ArrayList();
		public ArrayList recordWhileList = new ArrayList();
		public HorseRaceLampManager()
		{
			
		}
		public void setHRLarmXml(XMLNode xml)
		{
			XMLNodeList nodeList = xml.GetNodeList("content>0>horselamp");
			if(nodeList!=null)
			{
				int nodeCounts = nodeList.Count;
				XMLNode node = null;
				
				for(int i=0;i<nodeCounts;i++)
				{
					node = nodeList[i] as XMLNode;
					HonourFrameData honourFrame = new HonourFrameData();
					honourFrame.type = System.Convert.ToInt32(node["@type"]);
					honourFrame.info = System.Convert.ToString(node["@content"]);
					// The first template for a type wins; later nodes with the same type are
					// ignored.
					if(!frameHash.ContainsKey(honourFrame.type))
					{
						frameHash.Add(honourFrame.type,honourFrame);
					}
				}
				// Set before the buffer is replayed, so setRecordData queues those records instead
				// of buffering them again. They are replayed in arrival order.
				isXmlComplete = true;
				//清空网络还没加载完的留存记录
				while(recordWhileList.Count>0)
				{
					RecordDataBase recordDataBase = recordWhileList[0] as RecordDataBase;
					setRecordData(recordDataBase);
					recordWhileList.RemoveAt(0);
				}
			}
		}
		
		public void setRecordData(RecordDataBase recordData)
		{
			//系统消息则不存等，留贺消息先记录，xml加载完成后，消息内容根据type添加格式
			if(!isXmlComplete&&recordData.kind!=1)
			{
				recordWhileList.Add(recordData);
				return;
			}
			if(recordData.kind==1)
			{
				//system
				SystemData systemData=recordData as SystemData;
				systemData.setData();
				// Inserted just behind the head, which HorseRaceLamp is showing, so a system
				// message plays next. In an empty list it becomes the head.
				int i = recordList.Count>0?1:0;
				recordList.Insert(i,systemData);
			}
			else
			{
				//honour
				switch(recordData.type)
				{
				// Only honour types 3 and 2 are formatted and queued; records of any other type
				// are dropped.
				case 3:
					HonourData honourData1=recordData as HonourData;
					HonourFrameData honourFrame = (HonourFrameData)frameHash[3];
					honourData1.setData(honourFrame.info);
					recordList.Add(honourData1);
					break;
				case 2:
					HonourData honourData2=recordData as HonourData;
					honourFrame = (HonourFrameData)frameHash[2];
					honourData2.setData(honourFrame.info);
					recordList.Add(honourData2);
					break;
				}
			}
			if(recordList.Count>HorseRaceLampConfig.MAX_RECORD)
			{
				//移出消息计数等于计数上限，要把当前存储记录为系统的消息都保存下来
				if(recordData.kind==1)
				{
					// Example: 10 entries are queued and a system record arrives, making 11. The
					// first non-system entry is removed, back to 10. If every entry is a system
					// record, nothing is removed.
					for(int i=0,l = recordList.Count;i<l;i++)
					{
						RecordDataBase abc = recordList[i] as RecordDataBase;
						if(abc.kind!=1)
						{
							abc = null;
							recordList.RemoveAt(i);
							break;
						}
					}
				}
				else
				{
					recordList.RemoveAt(0);
				}
			}
		}
	}
	
	//特殊外框播放内容
	public class HonourFrameData
	{
		public int type;
		public string info = string.Empty;
		public HonourFrameData()
		{
		}
	}
	
	public class HonourData:RecordDataBase
	{
		public int place;
		public int id;
		public int money;
		public string name = string.Empty;
		public HonourData()
		{
		}
		
		public void setData(string str)
		{
			// Template placeholders: {0} name, {1} place text, {2} money.
			object[] obj = { name,HorseRaceLampConfig.getPlaceStr(place),money };
			willShowInfo = string.Format(str,obj);
		}
	}
	
	public class RecordDataBase{
		public int kind;
		public int type;
		public string willShowInfo = string.Empty;
		public RecordDataBase(){}
	}
	
	public class SystemData:RecordDataBase{
		public string phpStr = string.Empty;
		public SystemData(){}
		public void setData()
		{
			willShowInfo = phpStr;
		}
	}
}
