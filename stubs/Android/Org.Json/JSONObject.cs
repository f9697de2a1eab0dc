// Stand-in of Org.Json (Mono.Android): JSON objects and arrays read with System.Text.Json; a missing or mistyped value throws JSONException.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message) { }
    }

    public class JSONObject : Java.Lang.Object
    {
        readonly JsonObject node;
        internal JSONObject(JsonObject node) { this.node = node; }

        public JSONObject(string json)
        {
            // Stricter than Android's lenient tokenizer: single-quoted strings and unquoted names
            // fail here.
            try { node = JsonNode.Parse(json) as JsonObject; }
            catch (JsonException e) { throw new JSONException(e.Message); }
            if (node == null) throw new JSONException("Value is not a JSONObject");
        }

        /// <summary>
        /// A JSON null counts as missing and throws, where Android's getString returns "null".
        /// </summary>
        JsonNode Get(string name) => node.TryGetPropertyValue(name, out var v) && v != null ? v : throw new JSONException("No value for " + name);

        public JSONObject GetJSONObject(string name) => Get(name) is JsonObject o ? new JSONObject(o) : throw new JSONException("Value at " + name + " is not a JSONObject");
        public JSONArray GetJSONArray(string name) => Get(name) is JsonArray a ? new JSONArray(a) : throw new JSONException("Value at " + name + " is not a JSONArray");
        public string GetString(string name) { var v = Get(name); return v is JsonValue jv && jv.TryGetValue(out string s) ? s : v.ToJsonString(); }
        public override string ToString() => node.ToJsonString();
    }

    public class JSONArray : Java.Lang.Object
    {
        readonly JsonArray node;
        internal JSONArray(JsonArray node) { this.node = node; }

        public int Length() => node.Count;
        public JSONObject GetJSONObject(int index)
        {
            if (index < 0 || index >= node.Count) throw new JSONException("Index " + index + " out of range");
            return node[index] is JsonObject o ? new JSONObject(o) : throw new JSONException("Value at " + index + " is not a JSONObject");
        }
        public override string ToString() => node.ToJsonString();
    }
}
