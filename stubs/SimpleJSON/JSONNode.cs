// Stand-in for SimpleJSON's JSONNode (SimpleJSON): the base of the game's JSONData and of the
// object and array nodes. Parse hands the text to System.Text.Json and builds the tree: objects
// become JSONClass, arrays JSONArray, and every value a JSONData (the game's class) holding its
// text; numbers, true, false and null are marked DontEscape so they are written back unquoted.
// Asking an object or an array for an entry it lacks answers a node that equals null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private static Func<string, JSONNode> s_makeData;

        public virtual JSONNode this[int aIndex]
        {
            get { return null; }
            set { }
        }

        public virtual JSONNode this[string aKey]
        {
            get { return null; }
            set { }
        }

        public virtual string Value
        {
            get { return string.Empty; }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual IEnumerable<JSONNode> Childs
        {
            get { yield break; }
        }

        // Written without quotes (numbers, true, false, null).
        public bool DontEscape { get; set; }

        // The value as an int when its text is one, written as such (42, -7; not 042 or 4.0).
        public int? ValueInt
        {
            get
            {
                string text = Value;
                int v;
                if (int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out v) && v.ToString(CultureInfo.InvariantCulture) == text)
                {
                    return v;
                }
                return null;
            }
        }

        public virtual int AsInt
        {
            get
            {
                int v;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual float AsFloat
        {
            get
            {
                float v;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual bool AsBool
        {
            get
            {
                bool v;
                if (bool.TryParse(Value, out v))
                {
                    return v;
                }
                double d;
                // Text that is neither a bool nor a number reads false here, as does "0";
                // SimpleJSON answers true for any non-empty text that is not a bool.
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d != 0.0;
            }
            set { Value = value ? "true" : "false"; }
        }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual void Add(JSONNode aItem)
        {
            Add(string.Empty, aItem);
        }

        public override string ToString()
        {
            return "JSONNode";
        }

        public virtual string ToString(string aPrefix)
        {
            return ToString();
        }

        public virtual void Serialize(BinaryWriter aWriter)
        {
        }

        public static implicit operator string(JSONNode d)
        {
            return ReferenceEquals(d, null) ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            // The second case also makes a null on the left equal a missing entry; SimpleJSON
            // checks only a missing entry on the left against null.
            if (b == null && a is JSONLazyCreator || ReferenceEquals(a, null) && b is JSONLazyCreator)
            {
                return true;
            }
            return ReferenceEquals(a, b);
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
            return base.GetHashCode();
        }

        public static string Escape(string aText)
        {
            if (aText == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(aText.Length + 8);
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    case '"':
                        sb.Append("\\\"");
                        break;
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    case '\b':
                        sb.Append("\\b");
                        break;
                    case '\f':
                        sb.Append("\\f");
                        break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        // Null for an empty text; a text that is not JSON throws System.Text.Json.JsonException.
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return null;
            }
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument doc = JsonDocument.Parse(aJSON, options))
            {
                return FromElement(doc.RootElement);
            }
        }

        private static JSONNode FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj.Add(p.Name, FromElement(p.Value));
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray arr = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        arr.Add(FromElement(item));
                    }
                    return arr;
                case JsonValueKind.String:
                    return MakeData(e.GetString());
                default:
                    JSONNode literal = MakeData(e.GetRawText());
                    literal.DontEscape = true;
                    return literal;
            }
        }

        // A JSONData holding the text. JSONData is the game's own class, found once by name.
        internal static JSONNode MakeData(string value)
        {
            if (s_makeData == null)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = assembly.GetType("SimpleJSON.JSONData", false);
                    ConstructorInfo ctor = type == null || !typeof(JSONNode).IsAssignableFrom(type) ? null : type.GetConstructor(new[] { typeof(string) });
                    if (ctor != null)
                    {
                        s_makeData = s => (JSONNode)ctor.Invoke(new object[] { s });
                        break;
                    }
                }
                if (s_makeData == null)
                {
                    throw new InvalidOperationException("SimpleJSON: the JSONData class is not loaded.");
                }
            }
            return s_makeData(value);
        }
    }

    // The answer for an entry that is not there: equals null, reads as empty or zero.
    internal sealed class JSONLazyCreator : JSONNode
    {
        public override JSONNode this[int aIndex]
        {
            // Each lookup on a missing entry gives a fresh creator that belongs to nothing; in
            // SimpleJSON the creator holds its parent and key, and assigning to it adds the entry
            // there, which never happens in this stub.
            get { return new JSONLazyCreator(); }
            set { }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(); }
            set { }
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
