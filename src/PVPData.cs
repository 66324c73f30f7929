// The two sides of the current versus battle.
public class PVPData
{
    /// <summary>
    /// One side's name, versus points and combat power.
    /// </summary>
    public class FighterInfo
    {
        public string m_name = string.Empty;
        public int m_score;
        public int m_combatPower;
    }

    static PVPData m_instance;
    public static PVPData Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PVPData();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// AttackerInfo.m_score holds the player's own versus points: PvpAccount adds a win's points to
    /// it, GetDivision ranks it and UploadStatistics sends it.
    /// </summary>
    public FighterInfo AttackerInfo = new FighterInfo();
    public FighterInfo DefenderInfo = new FighterInfo();
    public pvp.ClientInfo ClientInfo = new pvp.ClientInfo();
    public pvp.UserInfo PvpAttackInfo = new pvp.UserInfo();
    public pvp.UserInfo PvpDefenderInfo = new pvp.UserInfo();
}
