// Stand-in for SimpleJSON's JSONArray (SimpleJSON): a JSON array.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SimpleJSON
{
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_list = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < m_list.Count ? m_list[aIndex] : new JSONLazyCreator(); }
            set
            {
                if (aIndex >= 0 && aIndex < m_list.Count)
                {
                    m_list[aIndex] = value;
                }
                else
                {
                    m_list.Add(value);
                }
            }
        }

        public override JSONNode this[string aKey]
        {
            // SimpleJSON's array ignores string keys (get gives null, set does nothing); here get
            // gives a lazy creator and set appends.
            get { return new JSONLazyCreator(); }
            set { m_list.Add(value); }
        }

        public override int Count
        {
            get { return m_list.Count; }
        }

        public override IEnumerable<JSONNode> Childs
        {
            get
            {
                foreach (JSONNode node in m_list.ToArray())
                {
                    yield return node;
                }
            }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_list.Add(aItem);
        }

        public override string ToString()
        {
            // Items are joined by a bare comma; SimpleJSON's own ToString writes "[ a, b ]" with
            // spaces.
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < m_list.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                sb.Append(JSONClass.Text(m_list[i], null));
            }
            return sb.Append(']').ToString();
        }

        public override string ToString(string aPrefix)
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < m_list.Count; i++)
            {
                sb.Append(i > 0 ? ",\n" : "\n").Append(aPrefix).Append("   ").Append(JSONClass.Text(m_list[i], aPrefix + "   "));
            }
            return sb.Append('\n').Append(aPrefix).Append(']').ToString();
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)1);
            aWriter.Write(m_list.Count);
            foreach (JSONNode node in m_list)
            {
                node.Serialize(aWriter);
            }
        }
    }
}
