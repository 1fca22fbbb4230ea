// Stand-in for LitJson (JsonMapper, JsonData), handing the parsing and writing on to Newtonsoft.Json.
// As LitJson does: ToJson writes the public fields and properties of plain objects and dictionaries as
// objects; reading a key that is not there throws KeyNotFoundException; a JSON null reads as null.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public static class JsonMapper
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

        public static JsonData ToObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return JsonData.Wrap(JToken.ReadFrom(reader));
        }
    }

    public class JsonData
    {
        readonly JToken token;

        JsonData(JToken token) { this.token = token; }

        internal static JsonData Wrap(JToken token) => token == null || token.Type == JTokenType.Null ? null : new JsonData(token);

        public static implicit operator JsonData(string value) => new JsonData(new JValue(value));

        public JsonData this[string key]
        {
            get
            {
                if (!(token is JObject obj)) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                if (!obj.TryGetValue(key, out var value)) throw new KeyNotFoundException("The given key '" + key + "' was not present in the dictionary.");
                return Wrap(value);
            }
        }

        public bool ContainsKey(string key) => token is JObject obj && obj.ContainsKey(key);

        public JsonData this[int index]
        {
            get
            {
                if (!(token is JArray array)) throw new InvalidOperationException("Instance of JsonData is not a list");
                return Wrap(array[index]);
            }
        }

        public int Count
        {
            get
            {
                if (!(token is JContainer container)) throw new InvalidOperationException("Instance of JsonData is not a collection");
                return container.Count;
            }
        }

        /// <summary>A string, number or bool gives its own text; an object or array its JSON text.</summary>
        public override string ToString() =>
            token is JValue value ? Convert.ToString(value.Value) : token.ToString(Formatting.None);
    }
}
