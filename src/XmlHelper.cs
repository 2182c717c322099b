using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Parses XML files (shipped TextAssets or bundle assets) into XMLNode tables.
/// </summary>
public class XmlHelper
{
	public static XMLNode Parse(TextAsset asset)
	{
		return Parse(asset.bytes);
	}

	/// <summary>
	/// The bytes are read as UTF-8 unless a byte order mark names another encoding.
	/// </summary>
	public static XMLNode Parse(byte[] bytes)
	{
		string content;
		using (StreamReader reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
		{
			content = reader.ReadToEnd();
		}
		return new XMLParser().Parse(content);
	}
}
