// Stand-in for the U3DXT iOS bridge's _Serializer: values to JSON text and back, as the bridge hands them to the
// device. Plain values stay plain JSON (arrays come back as object[], dictionaries as Dictionary<object, object>);
// structs (Vector2, Rect, Size, NSRange, Matrix4x4, ...) keep their type and public fields. Native objects cannot be
// made off the device, so none is ever passed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using U3DXT.Core;
using U3DXT.Utils;

namespace U3DXT.iOS.Native.Internals
{
	public static class _Serializer
	{
		private const string kStructKey = "__struct";

		public static string _Serialize(object inValue)
		{
			return Json.Serialize(ToPlain(inValue));
		}

		//! Takes JSON text, or a value Json.Deserialize already read.
		public static object _Deserialize(object inJson)
		{
			string text = inJson as string;
			if(text != null)
			{
				return FromPlain(Json.Deserialize(text));
			}
			return FromPlain(inJson);
		}

		private static object ToPlain(object inValue)
		{
			if(inValue == null || inValue is string || inValue is bool || inValue.GetType().IsPrimitive)
			{
				return inValue;
			}
			if(inValue is Enum)
			{
				return Convert.ToInt64(inValue);
			}
			if(inValue is IDictionary)
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach(DictionaryEntry entry in (IDictionary)inValue)
				{
					dict[entry.Key.ToString()] = ToPlain(entry.Value);
				}
				return dict;
			}
			if(inValue is IEnumerable)
			{
				List<object> list = new List<object>();
				foreach(object item in (IEnumerable)inValue)
				{
					list.Add(ToPlain(item));
				}
				return list;
			}
			Type type = inValue.GetType();
			if(!type.IsValueType)
			{
				throw new U3DXTException("Cannot serialize a " + type.FullName);
			}
			Dictionary<string, object> fields = new Dictionary<string, object>();
			fields[kStructKey] = type.FullName;
			foreach(FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				fields[field.Name] = ToPlain(field.GetValue(inValue));
			}
			return fields;
		}

		private static object FromPlain(object inValue)
		{
			List<object> list = inValue as List<object>;
			if(list != null)
			{
				object[] array = new object[list.Count];
				for(int i = 0; i < list.Count; i++)
				{
					array[i] = FromPlain(list[i]);
				}
				return array;
			}
			Dictionary<string, object> dict = inValue as Dictionary<string, object>;
			if(dict == null)
			{
				return inValue;
			}
			if(dict.ContainsKey(kStructKey))
			{
				return ToStruct(dict);
			}
			Dictionary<object, object> result = new Dictionary<object, object>();
			foreach(KeyValuePair<string, object> pair in dict)
			{
				result[pair.Key] = FromPlain(pair.Value);
			}
			return result;
		}

		private static object ToStruct(Dictionary<string, object> inFields)
		{
			string typeName = inFields[kStructKey] as string;
			Type type = null;
			foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(typeName);
				if(type != null)
				{
					break;
				}
			}
			if(type == null)
			{
				throw new U3DXTException("Unknown struct " + typeName);
			}
			object value = Activator.CreateInstance(type);
			foreach(FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object fieldValue;
				if(inFields.TryGetValue(field.Name, out fieldValue))
				{
					field.SetValue(value, Convert.ChangeType(FromPlain(fieldValue), field.FieldType));
				}
			}
			return value;
		}
	}
}
