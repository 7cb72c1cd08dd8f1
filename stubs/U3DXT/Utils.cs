// Stand-in for the U3DXT iOS bridge (U3DXT.Utils): JSON and ids, as the bridge passes them between C# and the device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace U3DXT.Utils
{
	//! JSON text to and from plain values: objects are Dictionary<string, object>, arrays List<object>,
	//! whole numbers long, other numbers double.
	public static class Json
	{
		public static object Deserialize(string inJson)
		{
			if(inJson == null || inJson.Length == 0)
			{
				return null;
			}
			using(JsonDocument document = JsonDocument.Parse(inJson))
			{
				return FromElement(document.RootElement);
			}
		}

		public static string Serialize(object inValue)
		{
			using(MemoryStream stream = new MemoryStream())
			{
				using(Utf8JsonWriter writer = new Utf8JsonWriter(stream))
				{
					Write(writer, inValue);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static object FromElement(JsonElement inElement)
		{
			switch(inElement.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach(JsonProperty property in inElement.EnumerateObject())
					{
						dict[property.Name] = FromElement(property.Value);
					}
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach(JsonElement item in inElement.EnumerateArray())
					{
						list.Add(FromElement(item));
					}
					return list;
				case JsonValueKind.String:
					return inElement.GetString();
				case JsonValueKind.Number:
					long whole;
					if(inElement.TryGetInt64(out whole))
					{
						return whole;
					}
					return inElement.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		private static void Write(Utf8JsonWriter inWriter, object inValue)
		{
			if(inValue == null)
			{
				inWriter.WriteNullValue();
			}
			else if(inValue is string)
			{
				inWriter.WriteStringValue((string)inValue);
			}
			else if(inValue is bool)
			{
				inWriter.WriteBooleanValue((bool)inValue);
			}
			else if(inValue is float)
			{
				inWriter.WriteNumberValue((float)inValue);
			}
			else if(inValue is double)
			{
				inWriter.WriteNumberValue((double)inValue);
			}
			else if(inValue is sbyte || inValue is byte || inValue is short || inValue is ushort || inValue is int || inValue is uint || inValue is long)
			{
				inWriter.WriteNumberValue(Convert.ToInt64(inValue));
			}
			else if(inValue is ulong)
			{
				inWriter.WriteNumberValue((ulong)inValue);
			}
			else if(inValue is IDictionary)
			{
				inWriter.WriteStartObject();
				foreach(DictionaryEntry entry in (IDictionary)inValue)
				{
					inWriter.WritePropertyName(entry.Key.ToString());
					Write(inWriter, entry.Value);
				}
				inWriter.WriteEndObject();
			}
			else if(inValue is IEnumerable)
			{
				inWriter.WriteStartArray();
				foreach(object item in (IEnumerable)inValue)
				{
					Write(inWriter, item);
				}
				inWriter.WriteEndArray();
			}
			else
			{
				inWriter.WriteStringValue(inValue.ToString());
			}
		}
	}

	public static class UUID
	{
		//! A new unique id, as the bridge keys its objects and callbacks.
		public static string Generate()
		{
			return Guid.NewGuid().ToString();
		}
	}
}
