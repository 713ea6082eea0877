// Stand-in for UnityEngine.JsonUtility (Unity engine): System.Text.Json reader and writer over the fields Unity
// serializes (public or [SerializeField], not static/readonly/[NonSerialized]) of the object and of nested
// [Serializable] classes and structs, lists and arrays; enums as numbers, null strings as "", null nested objects
// as default ones; objects are made without calling a constructor that takes arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private const int MaxDepth = 10;

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            using MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                WriteObject(writer, obj, obj.GetType(), 0);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default;
            }
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                return (T)ReadObject(doc.RootElement, typeof(T));
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine" && typeof(Object).IsAssignableFrom(t))
                {
                    break;
                }
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool IsSerializable(Type type)
        {
            if (IsLeaf(type))
            {
                return true;
            }
            Type element = ElementType(type);
            if (element != null)
            {
                return ElementType(element) == null && IsSerializable(element);
            }
            return IsComposite(type);
        }

        private static bool IsLeaf(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string);
        }

        private static bool IsComposite(Type type)
        {
            if (type.IsAbstract || type.IsInterface || type.IsGenericType || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            return type.IsDefined(typeof(SerializableAttribute), false) || (type.IsValueType && type.Namespace == "UnityEngine");
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return type.GetElementType();
            }
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        }

        private static object NewInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        private static void WriteObject(Utf8JsonWriter w, object obj, Type type, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
            {
                foreach (FieldInfo f in Fields(type))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth);
                }
            }
            w.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter w, object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                w.WriteStringValue((string)value ?? string.Empty);
            }
            else if (type == typeof(bool))
            {
                w.WriteBooleanValue((bool)value);
            }
            else if (type.IsEnum)
            {
                w.WriteRawValue(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), true);
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                // Whole numbers keep a ".0" as Unity writes them.
                string text = ((IFormattable)value).ToString("R", CultureInfo.InvariantCulture);
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (!double.IsNaN(d) && !double.IsInfinity(d) && text.IndexOfAny(new[] { '.', 'E' }) < 0)
                {
                    text += ".0";
                }
                w.WriteRawValue(text, true);
            }
            else if (type.IsPrimitive)
            {
                w.WriteRawValue(Convert.ToString(type == typeof(char) ? (int)(char)value : value, CultureInfo.InvariantCulture), true);
            }
            else if (ElementType(type) is Type element)
            {
                w.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(w, item, element, depth + 1);
                    }
                }
                w.WriteEndArray();
            }
            else
            {
                WriteObject(w, value ?? NewInstance(type), type, depth + 1);
            }
        }

        private static object ReadObject(JsonElement e, Type type)
        {
            object obj = NewInstance(type);
            foreach (FieldInfo f in Fields(type))
            {
                if (e.TryGetProperty(f.Name, out JsonElement v) && TryRead(v, f.FieldType, out object value))
                {
                    f.SetValue(obj, value);
                }
            }
            return obj;
        }

        private static bool TryRead(JsonElement e, Type type, out object value)
        {
            value = null;
            switch (e.ValueKind)
            {
                case JsonValueKind.Null:
                    return !type.IsValueType;
                case JsonValueKind.String:
                    if (type == typeof(string))
                    {
                        value = e.GetString();
                        return true;
                    }
                    return false;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    if (type == typeof(bool))
                    {
                        value = e.GetBoolean();
                        return true;
                    }
                    return false;
                case JsonValueKind.Number:
                    if (type.IsEnum)
                    {
                        value = Enum.ToObject(type, e.TryGetInt64(out long n) ? n : (long)e.GetDouble());
                        return true;
                    }
                    if (type.IsPrimitive && type != typeof(bool))
                    {
                        object number = e.TryGetInt64(out long l) ? l : e.GetDouble();
                        value = type == typeof(char) ? (char)Convert.ToInt32(number) : Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                        return true;
                    }
                    return false;
                case JsonValueKind.Array:
                    Type element = ElementType(type);
                    if (element == null)
                    {
                        return false;
                    }
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(TryRead(item, element, out object itemValue) ? itemValue : (element.IsValueType ? Activator.CreateInstance(element) : null));
                    }
                    if (type.IsArray)
                    {
                        Array array = Array.CreateInstance(element, list.Count);
                        list.CopyTo(array, 0);
                        value = array;
                    }
                    else
                    {
                        value = list;
                    }
                    return true;
                case JsonValueKind.Object:
                    if (IsComposite(type))
                    {
                        value = ReadObject(e, type);
                        return true;
                    }
                    return false;
            }
            return false;
        }
    }
}
