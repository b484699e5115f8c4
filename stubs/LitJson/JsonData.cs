// Stand-in for LitJSON's JsonData: a JSON value (object, array, string, number, bool) read by key or index.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace LitJson
{
    public interface IJsonWrapper
    {
    }

    public class JsonData : IJsonWrapper
    {
        internal object value;
        internal List<JsonData> list;
        internal OrderedDictionary<string, JsonData> dict;

        public JsonData()
        {
        }

        internal JsonData(object value)
        {
            this.value = value;
        }

        internal static JsonData From(JsonElement e)
        {
            JsonData d = new JsonData();
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    d.dict = new OrderedDictionary<string, JsonData>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        d.dict[p.Name] = From(p.Value);
                    }
                    return d;
                case JsonValueKind.Array:
                    d.list = new List<JsonData>();
                    foreach (JsonElement x in e.EnumerateArray())
                    {
                        d.list.Add(From(x));
                    }
                    return d;
                case JsonValueKind.String:
                    d.value = e.GetString();
                    return d;
                case JsonValueKind.Number:
                    string raw = e.GetRawText();
                    if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0)
                    {
                        d.value = e.GetDouble();
                    }
                    else if (e.TryGetInt32(out int i))
                    {
                        d.value = i;
                    }
                    else if (e.TryGetInt64(out long l))
                    {
                        d.value = l;
                    }
                    else
                    {
                        d.value = e.GetDouble();
                    }
                    return d;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    d.value = e.GetBoolean();
                    return d;
                default:
                    return null;
            }
        }

        public JsonData this[string key]
        {
            get { return dict[key]; }
        }

        public JsonData this[int index]
        {
            get { return list[index]; }
        }

        public int Count
        {
            // In this stub, a value that is not a collection gives 0, unlike LitJSON, which throws
            // InvalidOperationException.
            get { return list != null ? list.Count : dict != null ? dict.Count : 0; }
        }

        public ICollection<string> Keys
        {
            get { return dict.Keys; }
        }

        public int Add(object value)
        {
            if (list == null)
            {
                list = new List<JsonData>();
            }
            list.Add(value as JsonData ?? new JsonData(value));
            return list.Count - 1;
        }

        public string ToJson()
        {
            return JsonMapper.ToJson(this);
        }

        public override string ToString()
        {
            if (list != null)
            {
                return "JsonData array";
            }
            if (dict != null)
            {
                return "JsonData object";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static explicit operator int(JsonData d)
        {
            // This stub converts any stored value, such as a double or a numeric string; LitJSON
            // throws InvalidCastException unless the value holds an int.
            return Convert.ToInt32(d.value, CultureInfo.InvariantCulture);
        }

        public static explicit operator long(JsonData d)
        {
            return Convert.ToInt64(d.value, CultureInfo.InvariantCulture);
        }

        public static explicit operator string(JsonData d)
        {
            return Convert.ToString(d.value, CultureInfo.InvariantCulture);
        }
    }
}
