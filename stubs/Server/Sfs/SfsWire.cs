// Stand-in for the SmartFox game server: the typed values of the line format that the Sfs2X
// stand-in (stubs/Plugins/Sfs2X.cs, where the format is documented) reads and writes. An SFSObject
// is a JSON object of [type, value] pairs, an SFSArray a JSON array of such pairs.
using System;
using System.Text.Json.Nodes;

namespace RENNETRA.Server.Sfs
{
	public class SfsObj
	{
		public readonly JsonObject Json;

		public SfsObj() : this(new JsonObject()) { }

		public SfsObj(JsonObject json)
		{
			Json = json ?? new JsonObject();
		}

		private SfsObj Put(string key, string type, JsonNode value)
		{
			Json[key] = new JsonArray(JsonValue.Create(type), value);
			return this;
		}

		public SfsObj Bool(string key, bool v) { return Put(key, "b", JsonValue.Create(v)); }
		public SfsObj Byte(string key, byte v) { return Put(key, "y", JsonValue.Create(v)); }
		public SfsObj Short(string key, short v) { return Put(key, "s", JsonValue.Create(v)); }
		public SfsObj Int(string key, int v) { return Put(key, "i", JsonValue.Create(v)); }
		public SfsObj Double(string key, double v) { return Put(key, "d", JsonValue.Create(v)); }
		public SfsObj Utf(string key, string v) { return v == null ? Put(key, "n", null) : Put(key, "u", JsonValue.Create(v)); }
		public SfsObj Bytes(string key, byte[] v) { return Put(key, "Y", JsonValue.Create(Convert.ToBase64String(v))); }
		public SfsObj Shorts(string key, short[] v) { return Put(key, "S", Array(v)); }
		public SfsObj Ints(string key, int[] v) { return Put(key, "I", Array(v)); }
		public SfsObj Arr(string key, SfsArr v) { return Put(key, "a", v.Json); }
		public SfsObj Obj(string key, SfsObj v) { return Put(key, "o", v.Json); }

		internal static JsonArray Array<T>(T[] values)
		{
			var a = new JsonArray();
			foreach (T v in values)
			{
				a.Add(JsonValue.Create(v));
			}
			return a;
		}

		public bool Has(string key) { return Json[key] is JsonArray; }

		/// <summary>The value under the key as JSON (null when absent).</summary>
		public JsonNode Value(string key)
		{
			return Json[key] is JsonArray pair && pair.Count > 1 ? pair[1] : null;
		}

		public double GetDouble(string key, double dflt = 0) { JsonNode v = Value(key); return v == null ? dflt : (double)v; }
		public int GetInt(string key, int dflt = 0) { JsonNode v = Value(key); return v == null ? dflt : (int)v; }
		public string GetUtf(string key) { JsonNode v = Value(key); return v == null ? null : (string)v; }
	}

	public class SfsArr
	{
		public readonly JsonArray Json = new JsonArray();

		public SfsArr Obj(SfsObj v) { Json.Add(new JsonArray(JsonValue.Create("o"), v.Json)); return this; }
		public SfsArr Shorts(short[] v) { Json.Add(new JsonArray(JsonValue.Create("S"), SfsObj.Array(v))); return this; }
	}
}
