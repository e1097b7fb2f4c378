// Stand-in for UnityEngine.JsonUtility: Unity's JSON of serialized fields (public and private [SerializeField], base classes included, nested objects, arrays and List<T>, enums as numbers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            if (t.IsPrimitive || obj is string || t.IsEnum || t.IsArray || obj is IList) return "{}";
            using (var ms = new MemoryStream())
            {
                var options = new JsonWriterOptions
                {
                    Indented = prettyPrint,
                    IndentSize = 4,
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                };
                using (var w = new Utf8JsonWriter(ms, options))
                    WriteObject(w, obj, t, 0);
                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            using (var doc = Parse(json))
            {
                object target = CreateInstance(type);
                Populate(target, type, doc.RootElement, 0);
                return target;
            }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrEmpty(json)) return;
            using (var doc = Parse(json))
                Populate(objectToOverwrite, objectToOverwrite.GetType(), doc.RootElement, 0);
        }

        static JsonDocument Parse(string json)
        {
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            if (doc.RootElement.ValueKind != JsonValueKind.Object)
            {
                doc.Dispose();
                throw new ArgumentException("JSON must represent an object type.");
            }
            return doc;
        }

        static object CreateInstance(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // ---------------------------------------------------------------- reading

        static void Populate(object target, Type type, JsonElement obj, int depth)
        {
            if (obj.ValueKind != JsonValueKind.Object || depth > MaxDepth) return;
            foreach (var f in SerializedFields.Get(type))
            {
                JsonElement el;
                if (!obj.TryGetProperty(f.Name, out el))
                {
                    bool found = false;
                    foreach (FormerlySerializedAsAttribute a in f.GetCustomAttributes(typeof(FormerlySerializedAsAttribute), false))
                        if (a.oldName != null && obj.TryGetProperty(a.oldName, out el)) { found = true; break; }
                    if (!found) continue;
                }
                object existing = f.GetValue(target);
                object value;
                if (TryRead(f.FieldType, el, existing, depth + 1, out value)) f.SetValue(target, value);
            }
        }

        static bool TryRead(Type t, JsonElement el, object existing, int depth, out object value)
        {
            value = null;
            Type underlying = Nullable.GetUnderlyingType(t);
            if (underlying != null)
            {
                if (el.ValueKind == JsonValueKind.Null) return true;
                t = underlying;
            }
            if (el.ValueKind == JsonValueKind.Null)
                return !t.IsValueType && !typeof(Object).IsAssignableFrom(t);
            try
            {
                if (t == typeof(string))
                {
                    value = el.ValueKind == JsonValueKind.String ? el.GetString() : el.GetRawText();
                    return true;
                }
                if (t == typeof(bool))
                {
                    if (el.ValueKind == JsonValueKind.True || el.ValueKind == JsonValueKind.False) { value = el.GetBoolean(); return true; }
                    if (el.ValueKind == JsonValueKind.Number) { value = el.GetDouble() != 0; return true; }
                    if (el.ValueKind == JsonValueKind.String) { value = string.Equals(el.GetString(), "true", StringComparison.OrdinalIgnoreCase) || el.GetString() == "1"; return true; }
                    return false;
                }
                if (t.IsEnum)
                {
                    if (el.ValueKind == JsonValueKind.Number) { value = Enum.ToObject(t, el.GetInt64()); return true; }
                    if (el.ValueKind == JsonValueKind.String)
                    {
                        string s = el.GetString();
                        long n;
                        if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) value = Enum.ToObject(t, n);
                        else value = Enum.Parse(t, s, true);
                        return true;
                    }
                    return false;
                }
                if (t == typeof(char))
                {
                    if (el.ValueKind == JsonValueKind.Number) { value = (char)el.GetInt32(); return true; }
                    if (el.ValueKind == JsonValueKind.String) { string s = el.GetString(); value = s.Length > 0 ? s[0] : '\0'; return true; }
                    return false;
                }
                if (t.IsPrimitive || t == typeof(decimal))
                {
                    double d;
                    if (el.ValueKind == JsonValueKind.Number)
                    {
                        if (t == typeof(long) && el.TryGetInt64(out long l)) { value = l; return true; }
                        if (t == typeof(ulong) && el.TryGetUInt64(out ulong ul)) { value = ul; return true; }
                        d = el.GetDouble();
                    }
                    else if (el.ValueKind == JsonValueKind.String)
                    {
                        if (!double.TryParse(el.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false;
                    }
                    else if (el.ValueKind == JsonValueKind.True || el.ValueKind == JsonValueKind.False) d = el.GetBoolean() ? 1 : 0;
                    else return false;
                    if (t == typeof(float)) value = (float)d;
                    else if (t == typeof(double)) value = d;
                    else if (t == typeof(decimal)) value = (decimal)d;
                    else value = Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
                    return true;
                }
                if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object))
                    return false;
                if (depth > MaxDepth) return false;
                if (t.IsArray)
                {
                    if (el.ValueKind != JsonValueKind.Array || t.GetArrayRank() != 1) return false;
                    Type et = t.GetElementType();
                    var items = new List<object>();
                    foreach (var item in el.EnumerateArray())
                    {
                        object v;
                        items.Add(TryRead(et, item, null, depth + 1, out v) ? v : DefaultOf(et));
                    }
                    Array arr = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                    value = arr;
                    return true;
                }
                if (SerializedFields.IsListType(t))
                {
                    if (el.ValueKind != JsonValueKind.Array) return false;
                    Type et = t.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var item in el.EnumerateArray())
                    {
                        object v;
                        list.Add(TryRead(et, item, null, depth + 1, out v) ? v : DefaultOf(et));
                    }
                    value = list;
                    return true;
                }
                if (!SerializedFields.IsPlainDataType(t) && !(t.IsValueType && t.Namespace == "UnityEngine")) return false;
                if (el.ValueKind != JsonValueKind.Object) return false;
                object target = existing ?? CreateInstance(t);
                Populate(target, t, el, depth);
                value = target;
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidOperationException || e is OverflowException || e is ArgumentException)
            {
                return false;
            }
        }

        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        // ---------------------------------------------------------------- writing

        static void WriteObject(Utf8JsonWriter w, object obj, Type type, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
            {
                foreach (var f in SerializedFields.Get(type))
                {
                    Type ft = f.FieldType;
                    if (!IsWritable(ft)) continue;
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), ft, depth + 1);
                }
            }
            w.WriteEndObject();
        }

        static bool IsWritable(Type t)
        {
            // Nullable fields are unwrapped and written here as their underlying type. Unity's
            // serializer does not serialize Nullable<T> fields, so Unity leaves them out of its
            // JSON.
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object) || t.IsPointer) return false;
            // An array or List whose element is itself an array or List counts as writable here,
            // and TryRead reads it back. Unity does not serialize nested arrays or lists and
            // leaves such fields out.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsWritable(t.GetElementType());
            if (SerializedFields.IsListType(t)) return IsWritable(t.GetGenericArguments()[0]);
            return SerializedFields.IsPlainDataType(t) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (v == null && t.IsValueType) { w.WriteNullValue(); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
            if (t == typeof(float)) { WriteFloat(w, (float)v); return; }
            if (t == typeof(double)) { double d = (double)v; if (double.IsNaN(d) || double.IsInfinity(d)) w.WriteNumberValue(0); else w.WriteNumberValue(d); return; }
            if (t == typeof(decimal)) { w.WriteNumberValue((decimal)v); return; }
            if (t == typeof(ulong)) { w.WriteNumberValue((ulong)v); return; }
            if (t == typeof(char)) { w.WriteNumberValue((int)(char)v); return; }
            if (t.IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
            if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", Object.IsNullOrDestroyed(v as Object) ? 0 : ((Object)v).GetInstanceID());
                w.WriteEndObject();
                return;
            }
            if (t.IsArray || SerializedFields.IsListType(t))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null && depth <= MaxDepth)
                    foreach (var item in (IEnumerable)v) WriteValue(w, item, et, depth + 1);
                w.WriteEndArray();
                return;
            }
            if (v == null)
            {
                if (depth > MaxDepth) { w.WriteStartObject(); w.WriteEndObject(); return; }
                v = CreateInstance(t);
            }
            WriteObject(w, v, v.GetType(), depth);
        }

        static void WriteFloat(Utf8JsonWriter w, float f)
        {
            if (float.IsNaN(f) || float.IsInfinity(f)) { w.WriteNumberValue(0); return; }
            w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture), true);
        }
    }
}
