// Stand-in for the JSONObject library (global namespace): a JSON tree parsed by System.Text.Json; ToString writes compact JSON in the original key order.
using System.Collections.Generic;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	public enum Type
	{
		NULL,
		STRING,
		NUMBER,
		OBJECT,
		ARRAY,
		BOOL
	}

	static readonly JsonSerializerOptions relaxed = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	public Type type = Type.NULL;
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public float n;
	public bool b;
	string number;

	public JSONObject()
	{
	}

	public JSONObject(string json)
	{
		try
		{
			using var doc = JsonDocument.Parse(json);
			Load(doc.RootElement);
		}
		catch (JsonException)
		{
			type = Type.NULL;
		}
	}

	JSONObject(JsonElement e)
	{
		Load(e);
	}

	void Load(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				list = new List<JSONObject>();
				keys = new List<string>();
				foreach (var p in e.EnumerateObject())
				{
					keys.Add(p.Name);
					list.Add(new JSONObject(p.Value));
				}
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				list = new List<JSONObject>();
				foreach (var v in e.EnumerateArray())
					list.Add(new JSONObject(v));
				break;
			case JsonValueKind.String:
				type = Type.STRING;
				str = e.GetString();
				break;
			case JsonValueKind.Number:
				type = Type.NUMBER;
				number = e.GetRawText();
				n = (float)e.GetDouble();
				break;
			case JsonValueKind.True:
			case JsonValueKind.False:
				type = Type.BOOL;
				b = e.GetBoolean();
				break;
		}
	}

	/// <summary>
	/// A value with no list gives a Count of 0 in this stub, unlike the JSONObject library, which
	/// gives -1.
	/// </summary>
	public int Count => list?.Count ?? 0;

	public JSONObject GetField(string name)
	{
		int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
		return i >= 0 ? list[i] : null;
	}

	public bool HasField(string name)
	{
		return GetField(name) != null;
	}

	public override string ToString()
	{
		var sb = new StringBuilder();
		Write(sb);
		return sb.ToString();
	}

	void Write(StringBuilder sb)
	{
		switch (type)
		{
			case Type.OBJECT:
			case Type.ARRAY:
				sb.Append(type == Type.OBJECT ? '{' : '[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0)
						sb.Append(',');
					if (type == Type.OBJECT)
						sb.Append(JsonSerializer.Serialize(keys[i], relaxed)).Append(':');
					list[i].Write(sb);
				}
				sb.Append(type == Type.OBJECT ? '}' : ']');
				break;
			case Type.STRING:
				sb.Append(JsonSerializer.Serialize(str, relaxed));
				break;
			case Type.NUMBER:
				sb.Append(number ?? n.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
				break;
			case Type.BOOL:
				sb.Append(b ? "true" : "false");
				break;
			default:
				sb.Append("null");
				break;
		}
	}
}
