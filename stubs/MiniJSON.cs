// Stand-in for the MiniJSON library (not here): the same Hashtable/ArrayList mapping, parsing and writing
// handed on to System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class MiniJSON
{
	// Objects -> Hashtable, arrays -> ArrayList, strings -> string, numbers -> double, true/false -> bool;
	// null when the text is not JSON, as MiniJSON does.
	public static object JsonDecode(string json)
	{
		if (json == null)
		{
			return null;
		}
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return ToObject(doc.RootElement);
			}
		}
		catch (Exception e) when (e is JsonException || e is FormatException)
		{
			return null;
		}
	}

	// Hashtable/IDictionary, ArrayList/IList, string, numbers, bool, null; null when a value cannot be written
	// (another type, a NaN number), as MiniJSON does.
	public static string JsonEncode(object json)
	{
		MemoryStream stream = new MemoryStream();
		JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		try
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
			{
				Write(writer, json);
			}
		}
		catch (ArgumentException)
		{
			return null;
		}
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	static object ToObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					table[p.Name] = ToObject(p.Value);
				}
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
				{
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	static void Write(Utf8JsonWriter w, object value)
	{
		if (value == null)
		{
			w.WriteNullValue();
		}
		else if (value is string || value is char)
		{
			w.WriteStringValue(value.ToString());
		}
		else if (value is bool)
		{
			w.WriteBooleanValue((bool)value);
		}
		else if (value is IDictionary)
		{
			w.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				w.WritePropertyName(entry.Key.ToString());
				Write(w, entry.Value);
			}
			w.WriteEndObject();
		}
		else if (value is IList)
		{
			w.WriteStartArray();
			foreach (object item in (IList)value)
			{
				Write(w, item);
			}
			w.WriteEndArray();
		}
		else if (value is float)
		{
			w.WriteNumberValue((float)value);
		}
		else if (value is double)
		{
			w.WriteNumberValue((double)value);
		}
		else if (value is IConvertible && Convert.GetTypeCode(value) >= TypeCode.SByte && Convert.GetTypeCode(value) <= TypeCode.Decimal)
		{
			w.WriteNumberValue(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
		}
		else
		{
			throw new ArgumentException("not a JSON value: " + value.GetType());
		}
	}
}
