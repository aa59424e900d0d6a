// Stand-in for SimpleJSON (the JSON library ZalrelixNetworkCheck uses); parsing and writing are handed to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }

    public class JSONNode
    {
        static readonly JsonSerializerOptions writeOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        internal JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        // A string is its text; any other value is its JSON text (a number's digits); JSON null is null.
        public string Value
        {
            get
            {
                if (node is JsonValue v && v.TryGetValue(out string s)) return s;
                // Real SimpleJSON gives an empty string as the Value of an object or array and the
                // text "null" for JSON null, whereas this stub gives the JSON text and a null
                // string.
                return node == null ? null : node.ToJsonString(writeOptions);
            }
        }

        public IEnumerable<string> Keys
        {
            get { return node is JsonObject o ? o.Select(kv => kv.Key).ToList() : new List<string>(); }
        }

        public JSONNode GetValueOrDefault(string aKey, JSONNode aDefault)
        {
            JsonNode value;
            if (node is JsonObject o && o.TryGetPropertyValue(aKey, out value)) return new JSONNode(value);
            return aDefault;
        }

        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString(writeOptions);
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONString(s);
        }

        public static implicit operator int(JSONNode d)
        {
            double n;
            return d != null && double.TryParse(d.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out n) ? (int)n : 0;
        }

        public static implicit operator JSONNode(int n)
        {
            return new JSONNode(JsonValue.Create(n));
        }
    }

    public class JSONObject : JSONNode
    {
        public JSONObject() : base(new JsonObject()) { }

        public void Add(string aKey, JSONNode aItem)
        {
            // A null key throws here, from JsonObject's indexer, while real SimpleJSON stores the
            // item under a newly made GUID key.
            JsonNode value = aItem == null ? null : aItem.node;
            ((JsonObject)node)[aKey] = value != null && value.Parent != null ? value.DeepClone() : value;
        }
    }

    public class JSONString : JSONNode
    {
        public JSONString(string aData) : base(aData == null ? null : JsonValue.Create(aData)) { }
    }
}
