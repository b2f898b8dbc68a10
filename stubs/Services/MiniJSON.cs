// Stand-in for the MiniJSON encoder/decoder shipped in Amazon's Unity plugins (AmazonCommon.MiniJSON), written
// for this project on System.Text.Json: objects decode to Hashtable, arrays to ArrayList, numbers to double.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace AmazonCommon
{
	public static class MiniJSON
	{
		/// <summary>
		/// Parses JSON text: objects become Hashtable, arrays ArrayList, numbers double, plus string,
		/// bool and null. Returns null for text that is not JSON.
		/// </summary>
		public static object jsonDecode(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return Convert(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes dictionaries as objects, lists as arrays, strings, numbers, bools and null; anything
		/// else as the string of its ToString(). Returns null if the value cannot be written.
		/// </summary>
		public static string jsonEncode(object json)
		{
			try
			{
				using (MemoryStream stream = new MemoryStream())
				{
					JsonWriterOptions options = new JsonWriterOptions
					{
						Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
						Indented = false
					};
					using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
					{
						WriteValue(writer, json, 0);
					}
					return Encoding.UTF8.GetString(stream.ToArray());
				}
			}
			catch (Exception e) when (e is InvalidOperationException || e is ArgumentException)
			{
				return null;
			}
		}

		private static object Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					table[property.Name] = Convert(property.Value);
				}
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(Convert(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				double number;
				if (element.TryGetDouble(out number))
				{
					return number;
				}
				return double.Parse(element.GetRawText(), NumberStyles.Float, CultureInfo.InvariantCulture);
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		private const int MaxDepth = 64;

		private static void WriteValue(Utf8JsonWriter writer, object value, int depth)
		{
			if (depth > MaxDepth)
			{
				throw new InvalidOperationException("MiniJSON: nesting too deep (a value contains itself?)");
			}
			switch (value)
			{
			case null:
				writer.WriteNullValue();
				return;
			case string s:
				writer.WriteStringValue(s);
				return;
			case char c:
				writer.WriteStringValue(c.ToString());
				return;
			case bool b:
				writer.WriteBooleanValue(b);
				return;
			case float f:
				if (float.IsNaN(f) || float.IsInfinity(f)) writer.WriteNullValue(); else writer.WriteNumberValue(f);
				return;
			case double d:
				if (double.IsNaN(d) || double.IsInfinity(d)) writer.WriteNullValue(); else writer.WriteNumberValue(d);
				return;
			case decimal m:
				writer.WriteNumberValue(m);
				return;
			case int i:
				writer.WriteNumberValue(i);
				return;
			case long l:
				writer.WriteNumberValue(l);
				return;
			case short sh:
				writer.WriteNumberValue(sh);
				return;
			case byte by:
				writer.WriteNumberValue(by);
				return;
			case sbyte sb:
				writer.WriteNumberValue(sb);
				return;
			case ushort us:
				writer.WriteNumberValue(us);
				return;
			case uint ui:
				writer.WriteNumberValue(ui);
				return;
			case ulong ul:
				writer.WriteNumberValue(ul);
				return;
			case IDictionary dictionary:
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in dictionary)
				{
					writer.WritePropertyName(entry.Key.ToString());
					WriteValue(writer, entry.Value, depth + 1);
				}
				writer.WriteEndObject();
				return;
			case IEnumerable list:
				writer.WriteStartArray();
				foreach (object item in list)
				{
					WriteValue(writer, item, depth + 1);
				}
				writer.WriteEndArray();
				return;
			default:
				writer.WriteStringValue(System.Convert.ToString(value, CultureInfo.InvariantCulture));
				return;
			}
		}
	}
}
