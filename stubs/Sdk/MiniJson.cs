// Stand-in for MiniJson, the JSON decoder shipped with Unity IAP's samples: objects become Dictionary<string, object>,
// arrays List<object>, numbers long or double.
using System.Collections.Generic;
using System.Text.Json;

public static class MiniJson
{
    public static object JsonDecode(string json)
    {
        // A null string throws here, where MiniJson's decoder returns null.
        using (JsonDocument document = JsonDocument.Parse(json))
        {
            return Decode(document.RootElement);
        }
    }

    private static object Decode(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                Dictionary<string, object> members = new Dictionary<string, object>();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    members[property.Name] = Decode(property.Value);
                }
                return members;
            case JsonValueKind.Array:
                List<object> items = new List<object>();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    items.Add(Decode(item));
                }
                return items;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                long whole;
                return element.TryGetInt64(out whole) ? whole : element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}
