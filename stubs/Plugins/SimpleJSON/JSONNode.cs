// Stand-in for SimpleJSON's JSONNode: a read-only view over a Newtonsoft.Json token.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        internal readonly JToken token;

        internal JSONNode(JToken token)
        {
            this.token = token;
        }

        internal static JSONNode Wrap(JToken token)
        {
            if (token is JArray)
            {
                return new JSONArray((JArray)token);
            }
            return new JSONNode(token);
        }

        // A missing key, a missing index and JSON null all read as a node that equals null.
        private bool IsNull
        {
            get { return token == null || token.Type == JTokenType.Null; }
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JObject obj = token as JObject;
                JToken child;
                if (obj != null && obj.TryGetValue(aKey, out child))
                {
                    return Wrap(child);
                }
                return new JSONNode(null);
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                JArray array = token as JArray;
                if (array != null)
                {
                    return aIndex >= 0 && aIndex < array.Count ? Wrap(array[aIndex]) : new JSONNode(null);
                }
                JObject obj = token as JObject;
                if (obj != null)
                {
                    int i = 0;
                    foreach (JProperty property in obj.Properties())
                    {
                        if (i++ == aIndex)
                        {
                            return Wrap(property.Value);
                        }
                    }
                }
                return new JSONNode(null);
            }
        }

        public string Value
        {
            get
            {
                JValue value = token as JValue;
                if (value == null || value.Value == null)
                {
                    return "";
                }
                if (value.Type == JTokenType.Boolean)
                {
                    return (bool)value.Value ? "true" : "false";
                }
                return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
            }
        }

        public int Count
        {
            get
            {
                JContainer container = token as JContainer;
                return container == null ? 0 : container.Count;
            }
        }

        public IEnumerable<JSONNode> Childs
        {
            get
            {
                JArray array = token as JArray;
                if (array != null)
                {
                    foreach (JToken child in array)
                    {
                        yield return Wrap(child);
                    }
                }
                JObject obj = token as JObject;
                if (obj != null)
                {
                    foreach (JProperty property in obj.Properties())
                    {
                        yield return Wrap(property.Value);
                    }
                }
            }
        }

        public int AsInt
        {
            get
            {
                int v;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
            }
        }

        public bool AsBool
        {
            get
            {
                bool v;
                if (bool.TryParse(Value, out v))
                {
                    return v;
                }
                // "0" reads false here, while SimpleJSON reads any non-empty text that is not a
                // boolean as true.
                return !string.IsNullOrEmpty(Value) && Value != "0";
            }
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        public override string ToString()
        {
            return token == null ? "" : token.ToString(Formatting.None);
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsNull;
            JSONNode bNode = b as JSONNode;
            bool bNull = ReferenceEquals(b, null) || (bNode != null && bNode.IsNull);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b) || (bNode != null && ReferenceEquals(a.token, bNode.token));
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return token == null ? 0 : token.GetHashCode();
        }
    }
}
