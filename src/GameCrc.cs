using UnityEngine;

// Holds the expected checksum of the game code, set on the Crc prefab; GameStart compares it with
// the package's.
public class GameCrc : MonoBehaviour
{
    public string m_crcValue;
}
