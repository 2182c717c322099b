/*
 * A list of XMLNode with stack-style Push, which returns the new count, and Pop.
 */
using System.Collections;

public class XMLNodeList : ArrayList
{
	public XMLNodeList ()
	{
	}
	
	public XMLNode Pop ()
	{
		XMLNode pXMLNode = null;
		pXMLNode = (XMLNode)this [Count - 1];
		Remove (pXMLNode);
		return pXMLNode;
	}
	
	public int Push (XMLNode item)
	{
		Add (item);
		return Count;
	}
}
