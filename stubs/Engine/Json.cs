// Stand-in for the Unity engine's JsonUtility (public and [SerializeField] fields, enums as numbers); not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
namespace UnityEngine
{
    public static class JsonUtility
    {
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (Type b = t; b != null && b != typeof(object) && b != typeof(Object) && b != typeof(Component) && b != typeof(Behaviour) && b != typeof(MonoBehaviour); b = b.BaseType) chain.Insert(0, b);
            foreach (Type b in chain)
                foreach (FieldInfo f in b.GetFields(Inst | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.Name.Contains("<") && Serializable(f.FieldType))
                        yield return f;
        }

        static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static bool Serializable(Type t)
        {
            Type e = ElementType(t);
            if (e != null) return ElementType(e) == null && Serializable(e);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericTypeDefinition && !typeof(IDictionary).IsAssignableFrom(t));
        }

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, obj.GetType());
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void WriteObject(Utf8JsonWriter w, object obj, Type t)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in Fields(t)) { w.WritePropertyName(f.Name); WriteValue(w, f.GetValue(obj), f.FieldType); }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t == typeof(char)) w.WriteNumberValue((int)(char)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t == typeof(float)) WriteFloat(w, (float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
            else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
            else if (typeof(Object).IsAssignableFrom(t)) { w.WriteStartObject(); w.WriteNumber("instanceID", v == null ? 0 : v.GetHashCode()); w.WriteEndObject(); }
            else if (ElementType(t) is Type e)
            {
                w.WriteStartArray();
                if (v != null) foreach (object item in (IEnumerable)v) WriteValue(w, item, e);
                w.WriteEndArray();
            }
            else WriteObject(w, v ?? Activator.CreateInstance(t), t);
        }

        static void WriteFloat(Utf8JsonWriter w, float f)
        {
            if (float.IsFinite(f)) w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture));
            else w.WriteNumberValue(0);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object obj = Activator.CreateInstance(type, true);
            Overwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            Overwrite(json, objectToOverwrite);
        }

        static void Overwrite(string json, object obj)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                ReadObject(doc.RootElement, ref obj, obj.GetType());
            }
        }

        static void ReadObject(JsonElement el, ref object obj, Type t)
        {
            foreach (FieldInfo f in Fields(t))
                if (el.TryGetProperty(f.Name, out JsonElement v))
                    f.SetValue(obj, ReadValue(v, f.FieldType, f.GetValue(obj)));
        }

        static object ReadValue(JsonElement v, Type t, object current)
        {
            try
            {
                if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? current : v.GetRawText();
                if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0) || (v.ValueKind == JsonValueKind.String && bool.TryParse(v.GetString(), out bool b) && b);
                if (t.IsEnum)
                {
                    if (v.ValueKind == JsonValueKind.String) return Enum.Parse(t, v.GetString(), true);
                    return Enum.ToObject(t, (long)v.GetDouble());
                }
                if (t.IsPrimitive)
                {
                    double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble();
                    return t == typeof(float) || t == typeof(double) ? Convert.ChangeType(d, t) : Convert.ChangeType(Math.Truncate(d), t);
                }
                if (typeof(Object).IsAssignableFrom(t)) return current;
                if (ElementType(t) is Type e)
                {
                    if (v.ValueKind != JsonValueKind.Array) return current;
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                    foreach (JsonElement item in v.EnumerateArray()) list.Add(ReadValue(item, e, e.IsValueType ? Activator.CreateInstance(e) : null));
                    if (!t.IsArray) return list;
                    Array arr = Array.CreateInstance(e, list.Count); list.CopyTo(arr, 0); return arr;
                }
                if (v.ValueKind != JsonValueKind.Object) return current;
                object o = current ?? Activator.CreateInstance(t, true);
                ReadObject(v, ref o, t);
                return o;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException || ex is OverflowException || ex is ArgumentException)
            {
                return current;
            }
        }
    }
}
