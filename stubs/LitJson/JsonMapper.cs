// Stand-in for LitJSON's JsonMapper: JSON text to JsonData or to a typed object (public fields and properties by name), and objects back to JSON.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace LitJson
{
    public class JsonMapper
    {
        private static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static JsonData ToObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, options))
            {
                return JsonData.From(doc.RootElement);
            }
        }

        public static T ToObject<T>(string json)
        {
            return (T)Map(ToObject(json), typeof(T));
        }

        public static string ToJson(object obj)
        {
            JsonWriter writer = new JsonWriter();
            writer.Write(obj);
            return writer.ToString();
        }

        private static object Map(JsonData d, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (d == null)
            {
                // A JSON null meant for a non-nullable value type gives that type's default value
                // in this stub, for example 0 for an int, whereas LitJSON throws a JsonException.
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(JsonData))
            {
                return d;
            }
            if (type == typeof(object))
            {
                return d.value ?? d;
            }
            if (type.IsEnum)
            {
                return d.value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, d.value);
            }
            if (d.list == null && d.dict == null)
            {
                return Convert.ChangeType(d.value, type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), d.Count);
                for (int i = 0; i < d.Count; i++)
                {
                    array.SetValue(Map(d.list[i], type.GetElementType()), i);
                }
                return array;
            }
            object obj = Activator.CreateInstance(type);
            if (obj is IList list)
            {
                Type item = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                foreach (JsonData x in d.list)
                {
                    list.Add(Map(x, item));
                }
                return obj;
            }
            if (obj is IDictionary map)
            {
                Type[] args = type.IsGenericType ? type.GetGenericArguments() : new[] { typeof(string), typeof(object) };
                foreach (var p in d.dict)
                {
                    map[Map(new JsonData(p.Key), args[0])] = Map(p.Value, args[1]);
                }
                return obj;
            }
            foreach (var p in d.dict)
            {
                FieldInfo f = type.GetField(p.Key, BindingFlags.Public | BindingFlags.Instance);
                PropertyInfo prop = type.GetProperty(p.Key, BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                {
                    f.SetValue(obj, Map(p.Value, f.FieldType));
                }
                else if (prop != null && prop.CanWrite)
                {
                    prop.SetValue(obj, Map(p.Value, prop.PropertyType));
                }
            }
            return obj;
        }
    }
}
