// Stand-in for LitJSON's JsonWriter: writes JsonData trees and plain objects (public fields and properties) as JSON text.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace LitJson
{
    public class JsonWriter
    {
        private readonly MemoryStream stream = new MemoryStream();
        private readonly Utf8JsonWriter writer;

        public JsonWriter()
        {
            writer = new Utf8JsonWriter(stream);
        }

        internal void Write(object obj)
        {
            switch (obj)
            {
                case null:
                    writer.WriteNullValue();
                    return;
                case JsonData d:
                    if (d.list != null)
                    {
                        Write(d.list);
                    }
                    else if (d.dict != null)
                    {
                        writer.WriteStartObject();
                        foreach (var p in d.dict)
                        {
                            writer.WritePropertyName(p.Key);
                            Write(p.Value);
                        }
                        writer.WriteEndObject();
                    }
                    else
                    {
                        Write(d.value);
                    }
                    return;
                case string s:
                    writer.WriteStringValue(s);
                    return;
                case bool b:
                    writer.WriteBooleanValue(b);
                    return;
                case Enum e:
                    writer.WriteNumberValue(Convert.ToInt64(e));
                    return;
                case float f:
                    writer.WriteNumberValue(f);
                    return;
                case double or decimal:
                    // A decimal goes through double in this stub, so digits beyond double
                    // precision are lost, whereas LitJSON writes a decimal from its own text form.
                    writer.WriteNumberValue(Convert.ToDouble(obj));
                    return;
                case ulong u:
                    writer.WriteNumberValue(u);
                    return;
                case IConvertible c when c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Int64:
                    writer.WriteNumberValue(Convert.ToInt64(obj));
                    return;
                case IDictionary map:
                    writer.WriteStartObject();
                    foreach (DictionaryEntry p in map)
                    {
                        writer.WritePropertyName(p.Key.ToString());
                        Write(p.Value);
                    }
                    writer.WriteEndObject();
                    return;
                case IList items:
                    writer.WriteStartArray();
                    foreach (object x in items)
                    {
                        Write(x);
                    }
                    writer.WriteEndArray();
                    return;
            }
            writer.WriteStartObject();
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                writer.WritePropertyName(f.Name);
                Write(f.GetValue(obj));
            }
            foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.CanRead && p.GetIndexParameters().Length == 0)
                {
                    writer.WritePropertyName(p.Name);
                    Write(p.GetValue(obj));
                }
            }
            writer.WriteEndObject();
        }

        public override string ToString()
        {
            writer.Flush();
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }
}
