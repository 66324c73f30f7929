// Stand-in for the game's server (see Server.cs): a protobuf message held as its fields by number,
// the server's own reading and writing of the game's message contracts (pvp and the others in the
// game's code, same field numbers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    public class Message
    {
        // A varint field holds a long, any other field its raw bytes.
        private readonly List<KeyValuePair<int, object>> m_fields = new List<KeyValuePair<int, object>>();

        public static Message Parse(byte[] data)
        {
            Message msg = new Message();
            int pos = 0;
            while (pos < data.Length)
            {
                long key = ReadVarint(data, ref pos);
                int field = (int)(key >> 3);
                int size;
                switch ((int)(key & 7))
                {
                    case 0:
                        msg.m_fields.Add(new KeyValuePair<int, object>(field, ReadVarint(data, ref pos)));
                        continue;
                    case 1:
                        size = 8;
                        break;
                    case 2:
                        size = (int)ReadVarint(data, ref pos);
                        break;
                    case 5:
                        size = 4;
                        break;
                    default:
                        throw new InvalidDataException("wire type " + (key & 7));
                }
                byte[] bytes = new byte[size];
                Array.Copy(data, pos, bytes, 0, size);
                pos += size;
                msg.m_fields.Add(new KeyValuePair<int, object>(field, bytes));
            }
            return msg;
        }

        public long Int(int field)
        {
            long value = 0;
            foreach (KeyValuePair<int, object> f in m_fields)
            {
                if (f.Key == field && f.Value is long)
                {
                    value = (long)f.Value;
                }
            }
            return value;
        }

        public string Str(int field)
        {
            List<byte[]> all = Bytes(field);
            return all.Count == 0 ? string.Empty : Encoding.UTF8.GetString(all[all.Count - 1]);
        }

        // An absent message field reads as an empty message.
        public Message Msg(int field)
        {
            List<byte[]> all = Bytes(field);
            return Parse(all.Count == 0 ? new byte[0] : all[all.Count - 1]);
        }

        public List<Message> Msgs(int field)
        {
            return Bytes(field).ConvertAll(Parse);
        }

        public Message Set(int field, long value)
        {
            m_fields.Add(new KeyValuePair<int, object>(field, value));
            return this;
        }

        public Message Set(int field, string value)
        {
            m_fields.Add(new KeyValuePair<int, object>(field, Encoding.UTF8.GetBytes(value ?? string.Empty)));
            return this;
        }

        // Adding a message field again makes it a repeated field.
        public Message Set(int field, Message value)
        {
            m_fields.Add(new KeyValuePair<int, object>(field, value.ToBytes()));
            return this;
        }

        public byte[] ToBytes()
        {
            MemoryStream stream = new MemoryStream();
            foreach (KeyValuePair<int, object> f in m_fields)
            {
                byte[] bytes = f.Value as byte[];
                WriteVarint(stream, (ulong)f.Key << 3 | (bytes == null ? 0UL : 2UL));
                if (bytes == null)
                {
                    WriteVarint(stream, (ulong)(long)f.Value);
                }
                else
                {
                    WriteVarint(stream, (ulong)bytes.Length);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            return stream.ToArray();
        }

        private List<byte[]> Bytes(int field)
        {
            List<byte[]> all = new List<byte[]>();
            foreach (KeyValuePair<int, object> f in m_fields)
            {
                if (f.Key == field && f.Value is byte[])
                {
                    all.Add((byte[])f.Value);
                }
            }
            return all;
        }

        private static long ReadVarint(byte[] data, ref int pos)
        {
            ulong value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = data[pos++];
                value |= (ulong)(b & 0x7f) << shift;
                if (b < 0x80)
                {
                    return (long)value;
                }
            }
        }

        private static void WriteVarint(Stream stream, ulong value)
        {
            while (value >= 0x80)
            {
                stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            stream.WriteByte((byte)value);
        }
    }
}
