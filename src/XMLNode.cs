/*
 * Stores an XML node as a hashtable of child names; typed getters walk a path through GetObject
 * and return null when the result is another type.
 */
using System.Collections;

/// <summary>
/// xml节点
/// </summary>
public class XMLNode : Hashtable
{
    public XMLNode ()
	{
	}
	
	public XMLNodeList GetNodeList (string path)
	{
		return GetObject (path) as XMLNodeList;
	}
	
	public XMLNode GetNode (string path)
	{
		return GetObject (path) as XMLNode;
	}
	
	public string GetValue (string path)
	{
		return GetObject (path) as string;
	}
	
	/// <summary>
	/// Parts are split on '&gt;', and a part following a list is parsed as its index, so
	/// "items&gt;2&gt;name" reads name from the third item.
	/// </summary>
	private object GetObject (string path)
	{
		string[] arr = path.Split ('>');
		XMLNode node = this;
		XMLNodeList list = null;
		bool isList = false;
		object obj;
		for (int i = 0; i < arr.Length; i++) {
			if (isList) {
				node = (XMLNode)list [int.Parse (arr [i])];
				obj = node;
				isList = false;
			} else {
				obj = node [arr [i]];
				if (obj is ArrayList) {
					list = (XMLNodeList)((ArrayList)obj);
					isList = true;
				} else {
					return obj;
				}
			}
		}
		if (isList) {
			return (XMLNodeList)list;
		} else {
			return node;
		}
	}
}
