// The server protocol's cipher: each byte is XORed with a repeating key, so decrypting is the same
// operation as encrypting.
public class Encryption
{
    static readonly byte[] m_key = System.Text.Encoding.ASCII.GetBytes("fps-pvp-9080");

    public byte[] Encrypt(byte[] data)
    {
        byte[] res = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            res[i] = (byte)(data[i] ^ m_key[i % m_key.Length]);
        }
        return res;
    }

    public byte[] Decrypt(byte[] data)
    {
        return Encrypt(data);
    }
}
