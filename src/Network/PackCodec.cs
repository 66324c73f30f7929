using System;
using System.IO;
using ProtoBuf;

namespace Network
{
    // A request packet is the command id and the player's uid (4 bytes each, big-endian) before the
    // message; a response packet has only the command id before its message.
    public class PackCodec
    {
        public static byte[] Pack(uint cmd, int uid, object msg)
        {
            MemoryStream stream = new MemoryStream();
            WriteUInt(stream, cmd);
            WriteUInt(stream, (uint)uid);
            Serializer.NonGeneric.Serialize(stream, msg);
            return stream.ToArray();
        }

        public static byte[] Unpack(byte[] packet, out uint cmd)
        {
            cmd = (uint)(packet[0] << 24 | packet[1] << 16 | packet[2] << 8 | packet[3]);
            byte[] content = new byte[packet.Length - 4];
            Array.Copy(packet, 4, content, 0, content.Length);
            return content;
        }

        // Null when there is no content (the request failed) or it is not a T.
        public static T Deserialize<T>(byte[] content) where T : class
        {
            if (content == null)
            {
                return null;
            }
            try
            {
                return Serializer.Deserialize<T>(new MemoryStream(content));
            }
            catch (Exception)
            {
                return null;
            }
        }

        static void WriteUInt(Stream stream, uint value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
    }
}
