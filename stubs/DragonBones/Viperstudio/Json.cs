// Stands in for Com.Viperstudio.Utils.Json (the MiniJSON-style reader of the DragonBones 2.x C#
// port). System.Text.Json parses; the result is built from Dictionary<string, object>,
// List<object>, double, string, bool and null.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Com.Viperstudio.Utils
{
    public static class Json
    {
        public static object Deserialize(TextReader reader)
        {
            using (JsonDocument document = JsonDocument.Parse(reader.ReadToEnd()))
            {
                return ToObject(document.RootElement);
            }
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        dictionary[property.Name] = ToObject(property.Value);
                    }
                    return dictionary;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    // Every number becomes double here, whole ones too. MiniJSON gives long for a
                    // number without a decimal point.
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
