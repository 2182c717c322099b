/*
 * Parses a survey from XML and collects the user's answers for sending. setXml reads the first
 * survey node's attributes and turns each surveyItem node into a SurveysItemData keyed by question
 * id. storeResult records the chosen option set per question and reports whether every question
 * has an answer. produceSResult joins those sets into the string that SurveysView sends.
 */
using System;
using System.Collections;
using data;

namespace data
{
	public class SurveyXMLManager
	{
		public int id = 0;
		public int surveysItemNum = 0;
		//存放surveyItem(问题)
		public Hashtable hashtable = new Hashtable();
		//存放答案的集合，而且是一个Hashtable，Key là 问题检查的HashTable的SurveyItem里面的id
		public Hashtable resultTable = new Hashtable();
		public string title = string.Empty;
		public string date = string.Empty;
		public string upDes = string.Empty;
		public string downDes = string.Empty;
		
		public SurveyXMLManager ()
		{

		}
		
		/**
		 * 生成online server得到的xml数据
		 * */
		public void setXml(XMLNode xml){
			XMLNodeList surveyXmlList = xml.GetNodeList("content>0>survey");
			XMLNode surveyNode = (XMLNode)surveyXmlList[0];
			id = Convert.ToInt32(surveyNode["@id"]);
			title = Convert.ToString(surveyNode["@title"]);
			date = Convert.ToString(surveyNode["@date"]);
			upDes = Convert.ToString(surveyNode["@upDes"]);
			downDes = Convert.ToString(surveyNode["@downDes"]);
			
			XMLNodeList surveyItemNodeList = xml.GetNodeList("content>0>survey>0>surveyItem");
			if(surveyItemNodeList != null){
				this.surveysItemNum = surveyItemNodeList.Count;
				for(int i = 0; i < surveysItemNum; i ++){
					XMLNode surveyItemNode = surveyItemNodeList[i] as XMLNode;
					SurveysItemData sidData = new SurveysItemData();
					sidData.setData(surveyItemNode);
					// Hashtable.Add throws on a duplicate key, so question ids must be unique and
					// not already loaded.
					hashtable.Add(sidData.id, sidData);
				}
			}
		}
		
		
		/**
		 *得到surveyItem的根据ID得到
		 * */
		public SurveysItemData getSIDataById(int id){
			if(hashtable.ContainsKey(id)){
				return (SurveysItemData)hashtable[id];
			}
			return null;
		}
		
		/**
		 * 暂时保存选择的结果 
		 * */
		public bool storeResult(int id, Hashtable hashtable){
			bool isCompImfo = false;
			
			if(resultTable.ContainsKey(id)){
				resultTable.Remove (id);
			}

			//只能回答一个问题的时候
			if(hashtable.Count > 0){
				resultTable.Add(id, hashtable);
			}
			

			// Complete only when every question has a non-empty answer. Example: with 3 questions
			// and answers for 1 and 2 this returns false; answering 3 makes it true; clearing
			// question 2 again drops it back to false.
			if(resultTable.Count == surveysItemNum){
				isCompImfo = true;
			}

			return isCompImfo;
		}

		/**
		 * 生成调查问题的发送字符串
		 * */
		public string produceSResult(){
			// Example: one question with options 2 and 5 chosen and another with option 1 gives
			// 2,5||1, in Hashtable enumeration order. With no stored answers, the final Substring
			// gets a negative length and throws.
			string result = string.Empty;
			foreach ( DictionaryEntry enty in resultTable)   {  
				Hashtable hash = (Hashtable)enty.Value;
				foreach ( DictionaryEntry entry in hash)   {  
					int ceilItemId = (int)entry.Key;
					result = result + ceilItemId+",";
				}

				// Drops the trailing comma of each question's list before the separator is
				// appended.
				result = result.Substring(0,result.Length-1);
				result += "||";
			}
			//去掉最后的两个分割符号'|'
			result = result.Substring(0, result.Length - 2);
			
			return result;
		}
	}
}
