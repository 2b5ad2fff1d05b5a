// Stands in for the JSONObject asset (Unity JSON class): a working JSON value; parsing is handed to System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	public string str;
	public float n;
	public long i;
	public bool b;

	// true when the number was written or read as an integer (printed without a fraction)
	private bool isInteger;

	/// <summary>A fresh object: an empty OBJECT; the first Add turns an empty one into an ARRAY.</summary>
	public JSONObject()
	{
		// Here a parameterless JSONObject starts as an empty OBJECT and prints as {}, whereas the
		// JSONObject asset's parameterless constructor leaves the type NULL, which prints as null.
		type = Type.OBJECT;
	}

	public JSONObject(Type t)
	{
		type = t;
	}

	/// <summary>Parses JSON text.</summary>
	public JSONObject(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json))
		{
			Read(doc.RootElement);
		}
	}

	public static JSONObject obj { get { return new JSONObject(Type.OBJECT); } }
	public static JSONObject arr { get { return new JSONObject(Type.ARRAY); } }

	public bool IsNull { get { return type == Type.NULL; } }
	public bool IsString { get { return type == Type.STRING; } }
	public bool IsNumber { get { return type == Type.NUMBER; } }
	public bool IsObject { get { return type == Type.OBJECT; } }
	public bool IsArray { get { return type == Type.ARRAY; } }
	public bool IsBool { get { return type == Type.BOOL; } }

	public int Count { get { return list.Count; } }

	public JSONObject this[int index]
	{
		get { return list[index]; }
	}

	public JSONObject this[string name]
	{
		get { return GetField(name); }
	}

	public static implicit operator bool(JSONObject o)
	{
		return o != null;
	}

	#region values

	private static JSONObject StringValue(string s)
	{
		if (s == null)
			return new JSONObject(Type.NULL);
		JSONObject o = new JSONObject(Type.STRING);
		o.str = s;
		return o;
	}

	private static JSONObject IntValue(long v)
	{
		JSONObject o = new JSONObject(Type.NUMBER);
		o.i = v;
		o.n = v;
		o.isInteger = true;
		return o;
	}

	private static JSONObject FloatValue(float v)
	{
		JSONObject o = new JSONObject(Type.NUMBER);
		o.n = v;
		o.i = (long)v;
		return o;
	}

	private static JSONObject BoolValue(bool v)
	{
		JSONObject o = new JSONObject(Type.BOOL);
		o.b = v;
		return o;
	}

	#endregion

	#region add

	public void Add(JSONObject obj)
	{
		if (type != Type.ARRAY)
		{
			type = Type.ARRAY;
			list.Clear();
			keys.Clear();
		}
		list.Add(obj ?? new JSONObject(Type.NULL));
	}

	public void Add(int val)
	{
		Add(IntValue(val));
	}

	public void Add(string val)
	{
		Add(StringValue(val));
	}

	public void AddField(string name, JSONObject obj)
	{
		if (type != Type.OBJECT)
		{
			type = Type.OBJECT;
			list.Clear();
			keys.Clear();
		}
		keys.Add(name);
		list.Add(obj ?? new JSONObject(Type.NULL));
	}

	public void AddField(string name, string val)
	{
		AddField(name, StringValue(val));
	}

	public void AddField(string name, int val)
	{
		AddField(name, IntValue(val));
	}

	public void AddField(string name, long val)
	{
		AddField(name, IntValue(val));
	}

	public void AddField(string name, float val)
	{
		AddField(name, FloatValue(val));
	}

	public void AddField(string name, bool val)
	{
		AddField(name, BoolValue(val));
	}

	#endregion

	#region get

	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT)
			return null;
		int index = keys.IndexOf(name);
		return index >= 0 ? list[index] : null;
	}

	public bool HasField(string name)
	{
		return type == Type.OBJECT && keys.IndexOf(name) >= 0;
	}

	/// <summary>Sets field only when the named field exists.</summary>
	public void GetField(ref int field, string name)
	{
		JSONObject o = GetField(name);
		if (o != null)
			field = o.isInteger ? (int)o.i : (int)o.n;
	}

	/// <summary>Sets field only when the named field exists.</summary>
	public void GetField(ref string field, string name)
	{
		JSONObject o = GetField(name);
		if (o != null)
			field = o.str;
	}

	/// <summary>The fields of an object as text: strings as they are, numbers and bools as printed.</summary>
	public Dictionary<string, string> ToDictionary()
	{
		// A bool field comes out here as its JSON text, true or false, whereas the asset builds
		// these strings by appending the value to an empty string, which in C# gives True or
		// False.
		Dictionary<string, string> result = new Dictionary<string, string>();
		for (int k = 0; k < keys.Count && k < list.Count; k++)
		{
			JSONObject v = list[k];
			switch (v.type)
			{
				case Type.STRING: result[keys[k]] = v.str; break;
				case Type.NUMBER:
				case Type.BOOL: result[keys[k]] = v.ToString(); break;
			}
		}
		return result;
	}

	#endregion

	#region text

	private void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				foreach (JsonProperty p in e.EnumerateObject())
				{
					JSONObject child = new JSONObject(Type.NULL);
					child.Read(p.Value);
					keys.Add(p.Name);
					list.Add(child);
				}
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				foreach (JsonElement item in e.EnumerateArray())
				{
					JSONObject child = new JSONObject(Type.NULL);
					child.Read(item);
					list.Add(child);
				}
				break;
			case JsonValueKind.String:
				type = Type.STRING;
				str = e.GetString();
				break;
			case JsonValueKind.Number:
				type = Type.NUMBER;
				long l;
				if (e.TryGetInt64(out l))
				{
					i = l;
					n = l;
					isInteger = true;
				}
				else
				{
					double d = e.GetDouble();
					n = (float)d;
					i = (long)d;
				}
				break;
			case JsonValueKind.True:
			case JsonValueKind.False:
				type = Type.BOOL;
				b = e.GetBoolean();
				break;
			default:
				type = Type.NULL;
				break;
		}
	}

	private void Write(Utf8JsonWriter w)
	{
		switch (type)
		{
			case Type.OBJECT:
				w.WriteStartObject();
				for (int k = 0; k < keys.Count && k < list.Count; k++)
				{
					w.WritePropertyName(keys[k]);
					list[k].Write(w);
				}
				w.WriteEndObject();
				break;
			case Type.ARRAY:
				w.WriteStartArray();
				foreach (JSONObject item in list)
					item.Write(w);
				w.WriteEndArray();
				break;
			case Type.STRING:
				if (str == null) w.WriteNullValue(); else w.WriteStringValue(str);
				break;
			case Type.NUMBER:
				if (isInteger) w.WriteNumberValue(i);
				else w.WriteNumberValue(n);
				break;
			case Type.BOOL:
				w.WriteBooleanValue(b);
				break;
			default:
				w.WriteNullValue();
				break;
		}
	}

	/// <summary>Compact JSON text.</summary>
	public override string ToString()
	{
		using (MemoryStream ms = new MemoryStream())
		{
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				Write(w);
			}
			return Encoding.UTF8.GetString(ms.ToArray());
		}
	}

	#endregion
}
