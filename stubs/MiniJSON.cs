// A small stand-in for MiniJSON, handing on to System.Text.Json: objects come back as
// Dictionary<string, object>, arrays as List<object>, whole numbers as long, and text that is not
// JSON as null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        // Leaves a quote inside a string as \" rather than \u0022.
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static object Deserialize(string json)
        {
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json)) return ToObject(document.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object: return element.EnumerateObject().ToDictionary(p => p.Name, p => ToObject(p.Value));
                case JsonValueKind.Array: return element.EnumerateArray().Select(ToObject).ToList();
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.Number: return element.TryGetInt64(out long whole) ? (object)whole : element.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Serialize(object obj) { return JsonSerializer.Serialize(obj, options); }
    }
}
