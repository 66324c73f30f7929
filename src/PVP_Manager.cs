// Settles a versus battle.
public class PVP_Manager
{
    static PVP_Manager m_instance;
    public static PVP_Manager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PVP_Manager();
            }
            return m_instance;
        }
    }

    // result 1 is a win. The grade is the first PVP_clearing row whose time and life the battle met
    // (the last row if none); a win earns that row's evaluate as points and experience, and the
    // honor_max of the attacker's division as honour. The server gets the new honour and points
    // through the statistics upload, then the result board opens with nothing deducted.
    public void PvpAccount(int result)
    {
        CSVReader clearing = PVP_clearing.Instance();
        PlayerData pd = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        int hpPercent = 100 * (int)pd.Hero_CurHP / pd.HeroData1.GetHeroMaxHP();
        int row = 0;
        while (row < clearing.num() - 1 && (GameStatistics.GetCostTime() > clearing.getInt(row, PVP_clearing._atk_time) || hpPercent < clearing.getInt(row, PVP_clearing._life)))
        {
            row++;
        }
        PvpBoardData data = new PvpBoardData();
        data.Rating = clearing.getInt(row, PVP_clearing._ID);
        if (result == 1)
        {
            data.Score = clearing.getInt(row, PVP_clearing._evaluate);
            data.Exp = data.Score;
            int division = PVP_PublicMethod.GetDivision(PVPData.Instance.AttackerInfo.m_score);
            data.Honor = PVP_points.Instance().getIntById(division.ToString(), PVP_points._honor_max);
            PVPData.Instance.AttackerInfo.m_score += data.Score;
            // 48: honour set from the server's account, as the lobby reports it.
            CurrencyManager.Instance.AddHonor(data.Honor, 48);
        }
        NetUtil.Instance.UploadStatistics(() => vp_GlobalEvent<PvpBoardData, int>.Send(EventName.UPDATE_PVP_SUECCESS_HONOR, data, 0));
    }
}
