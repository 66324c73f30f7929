/*
 * JSONData is a leaf JSON node that keeps its value only as text in m_Data. The typed constructors
 * pass through the base class's As* setters. ToString writes numbers and DontEscape values
 * unquoted and everything else as a quoted, escaped string. Serialize picks a binary type tag by
 * checking which typed reading gives back the same text. JSON.Parse only forwards to
 * JSONNode.Parse.
 */
using System.IO;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        /// <summary>
        /// The single store for the value, whatever type it was built from.
        /// </summary>
        private string m_Data;

        public JSONData(string aData)
        {
            this.m_Data = aData;
        }

        /// <summary>
        /// Conversion to text is left to the base-class AsFloat setter; the same holds for the
        /// double, bool and int constructors.
        /// </summary>
        public JSONData(float aData)
        {
            this.AsFloat = aData;
        }

        public JSONData(double aData)
        {
            this.AsDouble = aData;
        }

        public JSONData(bool aData)
        {
            this.AsBool = aData;
        }

        public JSONData(int aData)
        {
            this.AsInt = aData;
        }

        public override string ToString()
        {
            int? valueInt = this.ValueInt;
            // Text that reads as an int, or is marked DontEscape, is written without quotes so it
            // appears as a JSON number or raw token.
            if (valueInt.HasValue || this.DontEscape)
            {
                return JSONNode.Escape(this.m_Data);
            }
            return "\"" + JSONNode.Escape(this.m_Data) + "\"";
        }

        /// <summary>
        /// aPrefix is ignored; the output matches ToString().
        /// </summary>
        public override string ToString(string aPrefix)
        {
            int? valueInt = this.ValueInt;
            if (valueInt.HasValue || this.DontEscape)
            {
                return JSONNode.Escape(this.m_Data);
            }
            return "\"" + JSONNode.Escape(this.m_Data) + "\"";
        }

        /// <summary>
        /// A scratch node receives this value read as each type in turn. The first type whose text
        /// round-trip equals m_Data decides the tag: int 4, float 7, double 5, bool 6, else string
        /// 3 with the raw text. Int is tried before float, so whole numbers are not written with
        /// the float tag.
        /// </summary>
        public override void Serialize(BinaryWriter aWriter)
        {
            JSONData data = new JSONData(string.Empty);
            data.AsInt = this.AsInt;
            if (data.m_Data == this.m_Data)
            {
                aWriter.Write((byte) 4);
                aWriter.Write(this.AsInt);
            }
            else
            {
                data.AsFloat = this.AsFloat;
                if (data.m_Data == this.m_Data)
                {
                    aWriter.Write((byte) 7);
                    aWriter.Write(this.AsFloat);
                }
                else
                {
                    data.AsDouble = this.AsDouble;
                    if (data.m_Data == this.m_Data)
                    {
                        aWriter.Write((byte) 5);
                        aWriter.Write(this.AsDouble);
                    }
                    else
                    {
                        data.AsBool = this.AsBool;
                        if (data.m_Data == this.m_Data)
                        {
                            aWriter.Write((byte) 6);
                            aWriter.Write(this.AsBool);
                        }
                        else
                        {
                            aWriter.Write((byte) 3);
                            aWriter.Write(this.m_Data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raw text get and set with no conversion or validation.
        /// </summary>
        public override string Value
        {
            get
            {
                return this.m_Data;
            }
            set
            {
                this.m_Data = value;
            }
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
