// Stand-in for SimpleJSON's JSONClass (SimpleJSON): a JSON object, its entries in the order added.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private readonly List<string> m_keys = new List<string>();
        private readonly Dictionary<string, JSONNode> m_items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode item;
                // A null or missing key gives a creator with no link back to this object, so
                // assigning through it adds nothing here; in SimpleJSON the creator keeps this
                // object and the key and adds the entry when assigned to.
                return aKey != null && m_items.TryGetValue(aKey, out item) ? item : new JSONLazyCreator();
            }
            set { Add(aKey, value); }
        }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < m_keys.Count ? m_items[m_keys[aIndex]] : new JSONLazyCreator(); }
            set
            {
                if (aIndex >= 0 && aIndex < m_keys.Count)
                {
                    m_items[m_keys[aIndex]] = value;
                }
            }
        }

        public override int Count
        {
            get { return m_keys.Count; }
        }

        public override IEnumerable<JSONNode> Childs
        {
            get
            {
                foreach (string key in m_keys.ToArray())
                {
                    yield return m_items[key];
                }
            }
        }

        // A key already there gets the new item; an empty key gets a made-up unique one.
        public override void Add(string aKey, JSONNode aItem)
        {
            if (string.IsNullOrEmpty(aKey))
            {
                aKey = Guid.NewGuid().ToString();
            }
            if (!m_items.ContainsKey(aKey))
            {
                m_keys.Add(aKey);
            }
            m_items[aKey] = aItem;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < m_keys.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                sb.Append('"').Append(Escape(m_keys[i])).Append("\":").Append(Text(m_items[m_keys[i]], null));
            }
            return sb.Append('}').ToString();
        }

        public override string ToString(string aPrefix)
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < m_keys.Count; i++)
            {
                sb.Append(i > 0 ? ",\n" : "\n").Append(aPrefix).Append("   \"").Append(Escape(m_keys[i])).Append("\" : ");
                sb.Append(Text(m_items[m_keys[i]], aPrefix + "   "));
            }
            return sb.Append('\n').Append(aPrefix).Append('}').ToString();
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)2);
            aWriter.Write(m_keys.Count);
            foreach (string key in m_keys)
            {
                aWriter.Write(key);
                m_items[key].Serialize(aWriter);
            }
        }

        internal static string Text(JSONNode node, string prefix)
        {
            if (ReferenceEquals(node, null))
            {
                return "null";
            }
            return prefix == null ? node.ToString() : node.ToString(prefix);
        }
    }
}
