// Stand-in for the SimpleJSON plug-in (the older API with JSONClass/JSONData and lazy nodes):
// a real parser and writer. Behaviour the game relies on:
// - a missing key gives a lazy node that == null, casts to a null string, has Count 0,
//   AsBool false, AsInt 0 and an empty AsArray; assigning into it (or adding to that array)
//   creates it in its parent;
// - unquoted literals (null, true, false, numbers) parse as text nodes that keep their text,
//   so `null` becomes the text "null" and writes back as "\"null\"" (a string node's
//   ToString() is the quoted string); numbers and booleans write back bare;
// - JSON.Parse of null, empty or malformed text, or of text that is not an object or array,
//   gives null;
// - assigning a null string to a key leaves the key out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        public virtual void Add(string aKey, JSONNode aItem) { }
        public virtual void Add(JSONNode aItem) { Add("", aItem); }

        public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(null); } set { } }
        public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(null); } set { } }

        public virtual string Value { get { return ""; } set { } }
        public virtual int Count { get { return 0; } }
        public virtual bool HasKey(string aKey) { return false; }

        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
        internal virtual void Write(StringBuilder sb) { sb.Append("\"\""); }

        // Typed views. The setters replace this node's value (a lazy node creates itself).
        public virtual int AsInt
        {
            // Text that is not a whole integer falls back to the double parse and is truncated, so
            // "1.5" gives 1 here, where SimpleJSON's AsInt gives 0. The other typed getters read
            // with the invariant culture.
            get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int)AsDouble; }
            set { SetLiteral(value.ToString(CultureInfo.InvariantCulture)); }
        }
        public virtual long AsLong
        {
            get { long v; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble; }
            set { SetLiteral(value.ToString(CultureInfo.InvariantCulture)); }
        }
        public virtual float AsFloat
        {
            get { return (float)AsDouble; }
            set { SetLiteral(value.ToString("R", CultureInfo.InvariantCulture)); }
        }
        public virtual double AsDouble
        {
            get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0; }
            set { SetLiteral(value.ToString("R", CultureInfo.InvariantCulture)); }
        }
        public virtual bool AsBool
        {
            get
            {
                bool v;
                if (bool.TryParse(Value, out v)) return v;
                return !string.IsNullOrEmpty(Value);
            }
            set { SetLiteral(value ? "true" : "false"); }
        }
        // A node of another kind gives an empty, detached array.
        public virtual JSONArray AsArray { get { return this as JSONArray ?? new JSONArray(); } }

        internal virtual void SetLiteral(string text) { Value = text; }

        public static implicit operator JSONNode(string s) { return s == null ? null : new JSONData(s); }
        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

        // A lazy node (missing key) equals null; otherwise nodes compare by reference, and a text
        // node equals a string with the same text.
        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a is JSONLazyCreator;
            if (b == null || b is JSONLazyCreator) return aNull;
            if (aNull) return false;
            var s = b as string;
            // A text node equals a string with the same text, so node == "abc" can be true here;
            // SimpleJSON's operator compares by reference after its lazy-null check, so a node
            // never equals a string there.
            if (s != null) return a is JSONData && a.Value == s;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrEmpty(aJSON)) return null;
            try
            {
                var p = new Parser(aJSON);
                p.SkipWhite();
                if (p.AtEnd || (p.Peek != '{' && p.Peek != '[')) return null;
                return p.ReadValue();
            }
            catch (FormatException)
            {
                return null;
            }
        }

        internal class Parser
        {
            readonly string s;
            int i;
            public Parser(string text) { s = text; }
            public bool AtEnd { get { return i >= s.Length; } }
            public char Peek { get { return s[i]; } }

            public void SkipWhite() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

            FormatException Error(string what) { return new FormatException("JSON Parse: " + what + " at " + i); }

            public JSONNode ReadValue()
            {
                SkipWhite();
                if (AtEnd) throw Error("unexpected end");
                char c = s[i];
                if (c == '{')
                {
                    i++;
                    var obj = new JSONClass();
                    SkipWhite();
                    if (!AtEnd && s[i] == '}') { i++; return obj; }
                    while (true)
                    {
                        SkipWhite();
                        if (AtEnd || s[i] != '"') throw Error("expected a key");
                        string key = ReadString();
                        SkipWhite();
                        if (AtEnd || s[i] != ':') throw Error("expected ':'");
                        i++;
                        obj.Put(key, ReadValue());
                        SkipWhite();
                        if (AtEnd) throw Error("unexpected end");
                        if (s[i] == ',') { i++; continue; }
                        if (s[i] == '}') { i++; return obj; }
                        throw Error("expected ',' or '}'");
                    }
                }
                if (c == '[')
                {
                    i++;
                    var arr = new JSONArray();
                    SkipWhite();
                    if (!AtEnd && s[i] == ']') { i++; return arr; }
                    while (true)
                    {
                        arr.Add(ReadValue());
                        SkipWhite();
                        if (AtEnd) throw Error("unexpected end");
                        if (s[i] == ',') { i++; continue; }
                        if (s[i] == ']') { i++; return arr; }
                        throw Error("expected ',' or ']'");
                    }
                }
                if (c == '"') return new JSONData(ReadString());
                // Unquoted literal: kept as its text.
                int start = i;
                while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0) i++;
                string token = s.Substring(start, i - start);
                if (token.Length == 0) throw Error("unexpected '" + c + "'");
                var d = new JSONData(token);
                d.bare = token != "null";
                return d;
            }

            string ReadString()
            {
                return ReadQuoted(s, ref i);
            }

            /// <summary>
            /// The string literal starting at the quote s[i], unescaped; i moves past its closing quote.
            /// </summary>
            internal static string ReadQuoted(string s, ref int i)
            {
                int at = i++; // opening quote
                var sb = new StringBuilder();
                while (true)
                {
                    if (i >= s.Length) throw new FormatException("JSON Parse: unterminated string at " + at);
                    char c = s[i++];
                    if (c == '"') return sb.ToString();
                    if (c != '\\') { sb.Append(c); continue; }
                    if (i >= s.Length) throw new FormatException("JSON Parse: unterminated string at " + at);
                    char e = s[i++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u':
                            if (i + 4 > s.Length) throw new FormatException("JSON Parse: bad \\u escape at " + i);
                            sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                            i += 4;
                            break;
                        default: sb.Append(e); break;
                    }
                }
            }
        }
    }

    public class JSONArray : JSONNode, IEnumerable
    {
        readonly List<JSONNode> list = new List<JSONNode>();
        internal JSONLazyCreator attachTo; // from a missing key's AsArray: joins the parent when filled

        void Attach() { if (attachTo is not null) { var a = attachTo; attachTo = null; a.Set(this); } }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= list.Count ? new JSONLazyCreator(this) : list[aIndex]; }
            set
            {
                if (value == null) value = new JSONData("");
                if (aIndex < 0 || aIndex >= list.Count) list.Add(value);
                else list[aIndex] = value;
                Attach();
            }
        }
        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this); }
            set { Add(value); }
        }
        public override int Count { get { return list.Count; } }
        public override void Add(string aKey, JSONNode aItem) { list.Add(aItem == null ? new JSONData("") : aItem); Attach(); }
        public override IEnumerable<JSONNode> Childs { get { return list.ToArray(); } }
        public IEnumerator GetEnumerator() { return list.ToList().GetEnumerator(); }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int k = 0; k < list.Count; k++)
            {
                if (k > 0) sb.Append(',');
                list[k].Write(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONClass : JSONNode, IEnumerable
    {
        readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

        int IndexOf(string key)
        {
            for (int k = 0; k < items.Count; k++)
                if (items[k].Key == key) return k;
            return -1;
        }

        internal void Put(string key, JSONNode value)
        {
            int k = IndexOf(key);
            // Assigning null removes the key in this stub, whereas SimpleJSON's JSONClass stores
            // the null under the key.
            if (value == null)
            {
                if (k >= 0) items.RemoveAt(k);
                return;
            }
            if (k >= 0) items[k] = new KeyValuePair<string, JSONNode>(key, value);
            else items.Add(new KeyValuePair<string, JSONNode>(key, value));
        }

        public override JSONNode this[string aKey]
        {
            get { int k = IndexOf(aKey); return k >= 0 ? items[k].Value : new JSONLazyCreator(this, aKey); }
            set { Put(aKey, value); }
        }
        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= items.Count ? new JSONLazyCreator(null) : items[aIndex].Value; }
            set
            {
                if (aIndex >= 0 && aIndex < items.Count && value != null) items[aIndex] = new KeyValuePair<string, JSONNode>(items[aIndex].Key, value);
            }
        }
        public override int Count { get { return items.Count; } }
        public override bool HasKey(string aKey) { return IndexOf(aKey) >= 0; }
        public override void Add(string aKey, JSONNode aItem)
        {
            if (string.IsNullOrEmpty(aKey)) aKey = Guid.NewGuid().ToString();
            Put(aKey, aItem);
        }
        public override IEnumerable<JSONNode> Childs { get { return items.Select(p => p.Value).ToArray(); } }
        public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int k = 0; k < items.Count; k++)
            {
                if (k > 0) sb.Append(',');
                WriteString(sb, items[k].Key);
                sb.Append(':');
                items[k].Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONData : JSONNode
    {
        string data;
        internal bool bare; // written without quotes (a number or boolean)

        public JSONData(string aData) { data = aData ?? ""; }

        public override string Value { get { return data; } set { data = value ?? ""; bare = false; } }
        internal override void SetLiteral(string text) { data = text; bare = true; }

        internal override void Write(StringBuilder sb)
        {
            // SimpleJSON's JSONData always writes its value quoted, so a number or boolean that
            // has been parsed bare or set through AsInt, AsBool and the other typed setters comes
            // out quoted there but bare here.
            if (bare) sb.Append(data);
            else WriteString(sb, data);
        }
    }

    // The node a missing key or index gives. It equals null; giving it a value puts it into
    // its parent (as the value itself, or as a new array on AsArray, or as a new array/object
    // on an assignment through its own indexers).
    internal class JSONLazyCreator : JSONNode
    {
        JSONNode node;
        readonly string key;

        public JSONLazyCreator(JSONNode aNode) { node = aNode; key = null; }
        public JSONLazyCreator(JSONNode aNode, string aKey) { node = aNode; key = aKey; }

        internal void Set(JSONNode aVal)
        {
            if (node is null) return;
            if (key == null) node.Add(aVal);
            else node.Add(key, aVal);
            node = null; // done once
        }

        public override JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(this); }
            set { var a = new JSONArray(); a.Add(value); Set(a); }
        }
        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this, aKey); }
            set { var c = new JSONClass(); c.Add(aKey, value); Set(c); }
        }
        public override void Add(string aKey, JSONNode aItem)
        {
            if (aKey == null || aKey.Length == 0) { var a = new JSONArray(); a.Add(aItem); Set(a); }
            else { var c = new JSONClass(); c.Add(aKey, aItem); Set(c); }
        }
        public override string Value { get { return ""; } set { Set(new JSONData(value)); } }
        internal override void SetLiteral(string text) { var d = new JSONData(""); d.SetLiteral(text); Set(d); }
        // An empty array that joins the parent once something is put in it.
        public override JSONArray AsArray { get { return new JSONArray { attachTo = this }; } }
        internal override void Write(StringBuilder sb) { sb.Append("\"\""); }
        public override string ToString() { return ""; }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON) { return JSONNode.Parse(aJSON); }
    }
}
