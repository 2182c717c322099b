/*
 * Keeps the player's feedback records keyed by id, where a repeated id is ignored, plus one local
 * record for the question just sent.
 */
using System.Collections;
namespace data{
	public class SuggestData
	{
		public int id;
		
		public string msgtime;
		public string msgtitle;
		public string rptime;
		public string rptitle;
		
		public SuggestData()
		{
			
		}
		
		public void setData(int id, string msgtime, string msgtitle, string rptime, string rptitle)
		{
			this.id = id;
			this.msgtime = msgtime;
			this.msgtitle = msgtitle;
			this.rptime = rptime;
			this.rptitle = rptitle;
		}
		
		public void setDictData(System.Collections.Generic.Dictionary<string,object> pa)
		{
			// All five keys must be present. id accepts any value whose string form parses as an
			// integer; the other values must already be strings.
			id =  System.Convert.ToInt32(pa["id"].ToString());
			msgtime = (string)pa["msgtime"];
			msgtitle = (string)pa["msgtitle"];
			rptime = (string)pa["rptime"];
			rptitle = (string)pa["rptitle"];
		}
	}
	
	public class SuggestManager
	{
		public NoSortHashTable hashtable = new NoSortHashTable();
		public bool isRequestFeedBack;
		public SuggestData suggestWhileData;
		public SuggestManager()
		{
			
		}
		
		public void setData(SuggestData suggestData)
		{
			if(!hashtable.Contains(suggestData.id))
			{
				hashtable.Add(suggestData.id, suggestData);
			}
		}
		
		public bool setSuggestWhileData(string q)
		{
			suggestWhileData = new SuggestData();
			// This record is never added to hashtable; HelpView passes it to
			// SuggestView.showWhile. Its empty reply makes the row show fallback string 70.
			suggestWhileData.id = 999999999;
			suggestWhileData.msgtitle = q;
			suggestWhileData.rptitle = string.Empty;
			return true;
		}
	}
}
