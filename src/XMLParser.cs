using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Reads XML text into XMLNode tables (this replaces the outside parser XMLNode.cs was made for).
/// The returned node holds the root element's list under its tag name; every element node holds
/// "_text" (its own text), "@name" for each attribute (as a string) and, for each child tag, an
/// XMLNodeList of those children in document order. So "content>0>cues>0>cue" walks
/// &lt;content&gt;&lt;cues&gt;&lt;cue/&gt;...
/// </summary>
public class XMLParser
{
	public XMLParser()
	{
	}

	public XMLNode Parse(string content)
	{
		XMLNode rootNode = new XMLNode();
		rootNode["_text"] = string.Empty;

		XmlReaderSettings settings = new XmlReaderSettings();
		settings.IgnoreComments = true;
		settings.IgnoreProcessingInstructions = true;
		settings.IgnoreWhitespace = true;
		settings.DtdProcessing = DtdProcessing.Ignore;

		Stack<XMLNode> parents = new Stack<XMLNode>();
		XMLNode current = rootNode;
		using (XmlReader reader = XmlReader.Create(new StringReader(content), settings))
		{
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
				case XmlNodeType.Element:
					XMLNode node = new XMLNode();
					node["_text"] = string.Empty;
					string tagName = reader.Name;
					bool isEmpty = reader.IsEmptyElement;
					while (reader.MoveToNextAttribute())
					{
						node["@" + reader.Name] = reader.Value;
					}
					XMLNodeList list = current[tagName] as XMLNodeList;
					if (list == null)
					{
						list = new XMLNodeList();
						current[tagName] = list;
					}
					list.Push(node);
					if (!isEmpty)
					{
						parents.Push(current);
						current = node;
					}
					break;
				case XmlNodeType.EndElement:
					current = parents.Pop();
					break;
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
					current["_text"] = (string)current["_text"] + reader.Value;
					break;
				}
			}
		}
		return rootNode;
	}
}
