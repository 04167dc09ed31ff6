// Stand-in for the Unity engine's JsonUtility (public and [SerializeField] fields, enums as numbers); not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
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

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // Any type, including one derived from UnityEngine.Object, is created here and filled.
            // Unity's FromJson refuses MonoBehaviour and ScriptableObject types with an
            // ArgumentException and fills those only through FromJsonOverwrite.
            object obj = Activator.CreateInstance(type, true);
            Overwrite(json, obj);
            return obj;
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
