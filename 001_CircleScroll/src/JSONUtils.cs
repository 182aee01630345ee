/*
 * Extension helpers over SimpleJSON nodes: detecting missing keys, reading values with defaults,
 * merging objects, building arrays from values, and converting Vector3 to and from an x/y/z
 * object.
 */
using System.Text;
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public static class JsonUtils
{
	public static bool HasKey(this JSONNode json, string key)
	{
		// Non-object nodes, such as arrays or plain values, have no keys and so report false.
		var jsonObj = json.AsObject;
		if (jsonObj == null)
		{
			return false;
		}

		JSONNode node = jsonObj[key];
		// SimpleJSON answers a missing key with a JSONLazyCreator placeholder rather than null, so
		// that type marks absence.
		return !(node is JSONLazyCreator);
	}

	public static bool TryGetValue(this JSONNode json, string key, out JSONNode node)
	{
		// Unlike HasKey, this indexes the node directly without first checking that it is an
		// object.
		JSONNode n = json[key];
		if (n is JSONLazyCreator)
		{
			node = null;
			return false;
		}

		node = n;
		return true;
	}

	public static string GetValue(this JSONNode json, string key, string defValue = null)
	{
		if (json == null)
		{
			return defValue;
		}

		JSONNode value;
		if (json.TryGetValue(key, out value))
		{
			// A present key yields its string Value, so numbers come back as text; a null node or
			// a missing key yields defValue.
			return value.Value;

		}
		return defValue;
	}

	public static void MergeObjectIn(this JSONClass thisObj, JSONClass otherObj)
	{
		if(thisObj == null || otherObj == null)
			return;
		
		// Keys already in thisObj are overwritten by otherObj's; a null on either side leaves
		// everything unchanged.
		foreach (var pair in otherObj)
		{
			thisObj[pair.Key] = pair.Value;
		}
	}

	public static bool IsNull(this JSONNode json)
	{
		return json is JSONLazyCreator;
	}

	public static bool IsObject(this JSONNode json)
	{
		return json is JSONClass;
	}

	public static bool IsArray(this JSONNode json)
	{
		return json is JSONArray;
	}

	public static bool IsData(this JSONNode json)
	{
		return json is JSONData;
	}

	/// <summary>
	/// Elements become text through ToString, so {1,2} with quoteValues gives ["1", "2"].
	/// </summary>
	public static string MakeJsonArray<T>(T[] arr, bool quoteValues = false)
	{
		List<string> lst = new List<string>();

		foreach (var t in arr)
		{
			string str = t.ToString();
			lst.Add(str);
		}

		return MakeJsonArray(lst, quoteValues);
	}

	public static string MakeJsonArray(IEnumerable<string> jsonStrings, bool quoteValues = false, bool format = false)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append('[');

		bool first = true;
		foreach (var json in jsonStrings)
		{
			if (!first)
			{
				sb.Append(", ");
			}
			else
			{
				first = false;
			}

			if (format)
			{
				sb.Append("\n\t");
			}

			if (quoteValues)
			{
				sb.Append('\"');
			}

			// Values are appended verbatim, with no escaping.
			sb.Append(json);

			if (quoteValues)
			{
				sb.Append('\"');
			}

		}

		// With format, each element starts on a new tabbed line and the bracket closes on its own
		// line, giving [\n\t1, \n\t2\n]; empty input gives [] or [\n].
		if (format)
		{
			sb.Append('\n');
		}
		sb.Append(']');
		return sb.ToString();
	}

	public static JSONArray ToJson<T>(T[] arr)
	{
		List<string> lst = new List<string>();

		foreach (var t in arr)
		{
			string str = t.ToString();
			lst.Add(str);
		}

		return ToJson(lst);
	}

	public static JSONArray ToJson(IEnumerable<string> list)
	{
		JSONArray json = new JSONArray();

		foreach (var value in list)
		{
			// Each value is stored as a JSONData string node, so ToJson<T> also keeps numbers as
			// text.
			json.Add(new JSONData(value));
		}

		return json;
	}

	public static JSONArray CreateArray()
	{
		return new JSONArray();
	}

	public static JSONClass CreateObject()
	{
		return new JSONClass();
	}

	/// <summary>
	/// Преобразует массив json, который содержит цифровые значения, в массив int
	/// </summary>
	/// <returns>The int array.</returns>
	/// <param name="jsonArr">JSON массив из цифровых значений</param>
	public static int[] ToIntArray(this JSONNode jsonArr)
	{
		int count = jsonArr.Count;
		int[] result = new int[count];
		for (int i = 0; i < count; i++)
		{
			result[i] = jsonArr[i].AsInt;
		}

		return result;
	}

	/// <summary>
	/// Преобразует массив json, который содержит текст, в массив строк
	/// </summary>
	/// <returns>The string array.</returns>
	/// <param name="jsonArr">JSON массив из текстовых значений</param>
	public static string[] ToStringArray(this JSONNode jsonArr)
	{
		int count = jsonArr.Count;
		string[] result = new string[count];
		for (int i = 0; i < count; i++)
		{
			result[i] = jsonArr[i].Value;
		}

		return result;
	}

	public static JSONClass ToJson(Vector3 v)
	{
		JSONClass jsonV = CreateObject();
		// Components are stored as strings from float.ToString, and ToVector3 reads them back
		// through AsFloat.
		jsonV["x"] = new JSONData(v.x.ToString());
		jsonV["y"] = new JSONData(v.y.ToString());
		jsonV["z"] = new JSONData(v.z.ToString());

		return jsonV;
	}

	public static Vector3 ToVector3(this JSONNode json)
	{
		return new Vector3()
		{
			x = json["x"].AsFloat,
			y = json["y"].AsFloat,
			z = json["z"].AsFloat
		};
	}
}
