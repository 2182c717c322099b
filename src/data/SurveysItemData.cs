/*
 * One survey question parsed from a surveyItem node. It holds the question's id, text, displayed
 * option count and answer mode, and its options are kept in a table keyed by option id.
 * SurveysItemView reads the options by slot number through getSICDataById.
 */
using System;
using System.Collections;
using data;

namespace data
{
	public class SurveysItemData
	{
		public int id;
		public string des;
		public int itemNum;
		//该问卷调查能够回答的次数，1表示一个问题答几次，2表示几个问题答几次
		public int answer;

		
		private Hashtable hashtable = new Hashtable();
		
		
		public SurveysItemData ()
		{

		}
		
	
		/**
		 * 生成调查问题的数据
		 * */
		public void setData(XMLNode xml){
			id = Convert.ToInt32(xml["@id"]);
			des = Convert.ToString(xml["@des"]);
			// itemNum comes from the attribute, not from the count of item children, and it sets
			// how many slots SurveysItemView fills.
			itemNum = Convert.ToInt32(xml["@itemNum"]);
			answer = Convert.ToInt32 (xml["@answer"]);

			XMLNodeList itemNodeList = xml.GetNodeList("item");
			int num = itemNodeList.Count;
			//具体的回答的原文
			for(int i = 0; i < num; i ++){
				XMLNode itemNode = itemNodeList[i] as XMLNode;
				SurveysItemCeilData sicData = new SurveysItemCeilData();
				sicData.id = Convert.ToInt32(itemNode["@id"]);
				sicData.des = Convert.ToString(itemNode["@des"]);
				
				hashtable.Add(sicData.id, sicData);
			}
							
		}
		
		/**
		 * 通过ID得到具体的调查项的调查内容
		 * */
		public SurveysItemCeilData getSICDataById(int id){
			if(hashtable.ContainsKey(id)){
				return (SurveysItemCeilData)hashtable[id];
			}
			// A missing id yields an empty object with id 0 and null text instead of null.
			return new SurveysItemCeilData();
		}
	}
}
