/// <summary>
/// Picks the base server address and builds per-service URLs from it; it also wraps payload
/// encryption and zlib decompression. The base is chosen again on every read of AllAddress: the
/// debug address when FunctionSwitch.m_isDebug is set, otherwise one of two addresses depending on
/// m_change. Local then lets the GAME_SERVER_URL variable replace whichever was chosen.
/// </summary>
public class ServerAdress
{
    static string m_alladdress;
    public static string AllAddress
    {
        get
        {
            if (FunctionSwitch.m_isDebug)
            {
                m_alladdress = testInAdd;
            }
            else
            {
				if (!m_change)
				{
					m_alladdress = ipadd;
				}
				else
				{
					m_alladdress = stradd;
				}
            }
            // Local is applied after the choice, so the environment variable takes precedence even
            // in debug mode.
            return Local(m_alladdress);
        }
        set
        {
            // The assigned value is ignored. Outside debug it sets m_change, and from then on the
            // getter returns stradd; in debug nothing happens.
            if (!FunctionSwitch.m_isDebug)
            {
                m_change = true;
                if (m_alladdress == ipadd)
                {
                    m_alladdress = stradd;
                }
                else
                {
                    m_alladdress = ipadd;
                }
            }
        }
    }

    // The one setting that points the game at a server on this machine: GAME_SERVER_URL, a base URL
    // ending in '/', stands in for a fixed address, so the ":port/path" that follows becomes a path.
    public static string Local(string address)
    {
        string local = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        return local == null ? address : local;
    }

    public static string PVPAddress
    {
        get
        {
            string advAddress = ServerAdress.AllAddress;
            // A base B becomes B + ":9080/"; EndlessMarchAddress builds the same string.
            return advAddress + ":9080/";
        }
    }

    public static string EndlessMarchAddress
    {
        get
        {
            string advAddress = ServerAdress.AllAddress;
            return advAddress + ":9080/";
        }
    }

    public static string TimeServerAddress
    {
        get
        {
            string advAddress = ServerAdress.AllAddress;
            return advAddress + ":9300/braredex";
        }
    }

    static bool m_change = false;

    static string testInAdd = "http://203.0.113.10";

    static string ipadd = " http://203.0.113.10";

    static string stradd = "http://203.0.113.10";

    /// <summary>
    /// One Encryption instance is shared by both DataEncrypt and DataDecode.
    /// </summary>
    static Encryption encry = new Encryption();

    public static byte[] DataEncrypt(string content)
    {

        return encry.Encrypt(System.Text.Encoding.UTF8.GetBytes(content));
    }

    public static byte[] DataDecode(byte[] datas)
    {
        byte[] newdatas;
        // Drops the final byte before decrypting, so a 17-byte input decrypts 16 bytes. An empty
        // array throws, because the new length would be -1.
        newdatas = new byte[datas.Length - 1];
        for (int i = 0; i < datas.Length - 1; i++)
        {
            newdatas[i] = datas[i];
        }
        byte[] res = encry.Decrypt(newdatas);
        return res;
    }

    public static byte[] Uncompress(byte[] datas)
    {
        // ZlibStream expects zlib-framed data, with its header, rather than raw deflate or gzip.
        return Ionic.Zlib.ZlibStream.UncompressBuffer(datas);
    }
}
