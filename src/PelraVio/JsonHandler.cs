/*
 * Turns JSON text into nested dictionaries, lists and plain values, and back. Deserialize reads
 * the text into Newtonsoft's token tree, and toPlain walks that tree recursively. Serialize hands
 * the dictionary straight to JsonConvert.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelraVio
{
    /// <summary>
    /// JSON text to and from plain values: objects are Dictionary&lt;string, object&gt;, arrays
    /// List&lt;object&gt;, and numbers, bools and strings stay themselves.
    /// </summary>
    public class JsonHandler
    {
        public static string Serialize(Dictionary<string, object> data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public static Dictionary<string, object> Deserialize(string json)
        {
            // With date parsing off, a date-like string such as "2020-01-01" stays a string
            // instead of becoming a DateTime.
            JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            // A top-level array such as "[1,2]" becomes a List, so this cast throws.
            return (Dictionary<string, object>)toPlain(JToken.ReadFrom(reader));
        }

        private static object toPlain(JToken token)
        {
            if (token is JObject)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                foreach (JProperty property in ((JObject)token).Properties())
                    values[property.Name] = toPlain(property.Value);
                return values;
            }
            if (token is JArray)
            {
                List<object> items = new List<object>();
                foreach (JToken item in (JArray)token)
                    items.Add(toPlain(item));
                return items;
            }
            // Whole numbers come back as long and decimals as double; a JSON null gives null.
            return ((JValue)token).Value;
        }
    }
}
