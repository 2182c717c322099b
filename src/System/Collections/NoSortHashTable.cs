/*
 * Hashtable that also records keys in insertion order; Add, Remove and Clear keep the list in
 * step, and Keys and getList return that live list.
 */
using UnityEngine;
using System.Collections;

namespace System.Collections
{
	public class NoSortHashTable : Hashtable
	{
		private ArrayList list=new ArrayList();
		public NoSortHashTable()
		{
			
		}
		public override void Add(object key, object value)
		{
			base.Add(key,value);
			list.Add(key);
		}
		
		public override void Clear()
		{
			base.Clear();
			list.Clear();
		}
		
		public override void Remove(object key)
		{
			base.Remove(key);
			list.Remove(key);
		}
		
		public override ICollection Keys
		{
			get{return list;}
		}
		
		public ArrayList getList()
		{
			return list;
		}
	}
}
