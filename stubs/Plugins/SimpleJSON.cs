// Replacement for the SimpleJSON plug-in, over System.Text.Json: a missing key, or text that is not
// JSON, gives an empty node (AsInt 0, Value "", an empty array or object).
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        internal JsonElement element;

        internal static T wrap<T>(JsonElement e) where T : JSONNode, new() { return new T { element = e }; }

        public JSONNode this[string key]
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement v)) return wrap<JSONNode>(v);
                return new JSONNode();
            }
        }

        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return element.GetRawText();
                    default: return "";
                }
            }
        }

        public int AsInt { get { return double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d) ? (int)d : 0; } }

        /// <summary>
        /// On a node of another kind, AsObject and AsArray give an empty node here, where
        /// SimpleJSON gives null.
        /// </summary>
        public JSONClass AsObject { get { return wrap<JSONClass>(element.ValueKind == JsonValueKind.Object ? element : default(JsonElement)); } }

        public JSONArray AsArray { get { return wrap<JSONArray>(element.ValueKind == JsonValueKind.Array ? element : default(JsonElement)); } }
    }

    public class JSONClass : JSONNode { }

    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        public IEnumerator<JSONNode> GetEnumerator()
        {
            if (element.ValueKind != JsonValueKind.Array) yield break;
            foreach (JsonElement e in element.EnumerateArray()) yield return wrap<JSONNode>(e);
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            try { return JSONNode.wrap<JSONNode>(JsonDocument.Parse(text ?? "").RootElement); }
            catch (JsonException) { return new JSONNode(); }
        }
    }
}
