// Stand-in for the game's servers (not the real server): builds the data/*.assetbundle files in
// the engine stand-in's AssetBundle form: a zip archive, one entry an asset. NAME.xml loads as the
// TextAsset NAME and NAME.atlas (one sprite name a line) as the UIAtlas NAME. The XML goes in
// without its declaration and comments.
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace Server
{
	public static class Bundles
	{
		/// <summary>name is the file name without ".assetbundle", e.g. "cue_1"; null when unknown.</summary>
		public static byte[] Build (GameData data, string name)
		{
			int cut = name.LastIndexOf ('_');
			if (cut <= 0)
				return null;
			string kind = name.Substring (0, cut);
			switch (kind) {
			case "pay":
				return Zip (name + ".xml", Bare (data.PayXml));
			case "cue":
				return Zip (name + ".xml", Bare (data.CueXml));
			case "tasks":
				return Zip (name + ".xml", Bare (data.TasksXml));
			case "CueSprite":
				return Zip ("CueSprite.atlas", data.CueSpriteAtlas);
			case "CueIcon":
				return Zip ("CueIcon.atlas", data.CueIconAtlas);
			default:
				return null;
			}
		}

		private static string Bare (string xml)
		{
			return Regex.Replace (xml, "<\\?xml[^>]*\\?>|<!--.*?-->", string.Empty, RegexOptions.Singleline).Trim ();
		}

		private static byte[] Zip (string entry, string content)
		{
			using (MemoryStream ms = new MemoryStream ()) {
				using (ZipArchive zip = new ZipArchive (ms, ZipArchiveMode.Create, true)) {
					using (Stream s = zip.CreateEntry (entry).Open ()) {
						byte[] bytes = new UTF8Encoding (false).GetBytes (content);
						s.Write (bytes, 0, bytes.Length);
					}
				}
				return ms.ToArray ();
			}
		}
	}
}
