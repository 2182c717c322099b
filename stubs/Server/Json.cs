// Stand-in for the game's servers (not the real server): JSON in and out. Replies are written
// from plain dictionaries; the client's "api" field is read strictly when it is valid JSON and
// leniently when it is not (the client writes string values without escaping them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Server
{
	public static class Json
	{
		private static readonly JsonSerializerOptions Options = new JsonSerializerOptions {
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};

		public static string Write (object value)
		{
			return JsonSerializer.Serialize (value, Options);
		}

		/// <summary>Dictionaries, lists, int/long/double, strings, bools and null.</summary>
		public static object Plain (JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> d = new Dictionary<string, object> ();
				foreach (JsonProperty p in e.EnumerateObject ()) {
					d [p.Name] = Plain (p.Value);
				}
				return d;
			case JsonValueKind.Array:
				List<object> l = new List<object> ();
				foreach (JsonElement x in e.EnumerateArray ()) {
					l.Add (Plain (x));
				}
				return l;
			case JsonValueKind.Number:
				int i;
				long n;
				if (e.TryGetInt32 (out i))
					return i;
				if (e.TryGetInt64 (out n))
					return n;
				return e.GetDouble ();
			case JsonValueKind.String:
				return e.GetString ();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		public static int Int (object v)
		{
			if (v == null)
				return 0;
			if (v is string) {
				double d;
				return double.TryParse ((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
			return Convert.ToInt32 (v, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Reads {"chn":..,"version":..,"mid":..,"mtkey":"..","param":{..}} into the top fields and
		/// a flat param map of strings.
		/// </summary>
		public static Dictionary<string, string> ReadApi (string api, Dictionary<string, string> top)
		{
			Dictionary<string, string> param = new Dictionary<string, string> ();
			if (string.IsNullOrEmpty (api))
				return param;
			try {
				using (JsonDocument doc = JsonDocument.Parse (api)) {
					foreach (JsonProperty p in doc.RootElement.EnumerateObject ()) {
						if (p.Name == "param" && p.Value.ValueKind == JsonValueKind.Object) {
							foreach (JsonProperty q in p.Value.EnumerateObject ()) {
								param [q.Name] = Text (q.Value);
							}
						} else {
							top [p.Name] = Text (p.Value);
						}
					}
				}
				return param;
			} catch (JsonException) {
			}
			// Lenient read: a string value runs to the quote that is followed by ,"key": or by }.
			Regex pair = new Regex ("\"(\\w+)\":(?:\"(.*?)\"(?=,\"\\w+\":|\\}|$)|(-?[0-9.]+)|\\{)", RegexOptions.Singleline);
			int paramAt = api.IndexOf ("\"param\":{", StringComparison.Ordinal);
			foreach (Match m in pair.Matches (api)) {
				if (m.Groups [1].Value == "param")
					continue;
				string value = m.Groups [2].Success ? m.Groups [2].Value : m.Groups [3].Value;
				if (paramAt >= 0 && m.Index > paramAt) {
					param [m.Groups [1].Value] = value;
				} else {
					top [m.Groups [1].Value] = value;
				}
			}
			return param;
		}

		private static string Text (JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.String:
				return e.GetString ();
			case JsonValueKind.Null:
				return string.Empty;
			default:
				return e.GetRawText ();
			}
		}
	}
}
