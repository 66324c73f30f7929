/// <summary>
/// Keeps the player's honor total in an anti-cheat obscured float, behind a lazily created
/// singleton. Init loads the saved total. AddHonor adds to the total, reports positive gains and
/// then goes through SetHonor, which stores the value, saves it and broadcasts PLAYERDATACHANGE.
/// </summary>
public class CurrencyManager
{
    private static CurrencyManager m_instance;
    private static readonly object lockHelper = new object();
    public static CurrencyManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    // Checked again under the lock, so two threads that both passed the first
                    // check cannot each create an instance.
                    if (m_instance == null)
                        m_instance = new CurrencyManager();
                }
            }
            return m_instance;
        }
    }

    // Where a new honor total comes from (the reason passed to SetHonor).
    public enum CMDSRC
    {
        REGISTER = 1,
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_honor;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Honor
    {
        get { return m_honor; }
    }

    public void Init()
    {
        m_honor = SaveManager.Instance.GetHonor();
    }

    public void SetHonor(float value,int reason)
    {
        m_honor = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)value;
        SaveManager.Instance.SaveHonor(m_honor);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    public void AddHonor(float value,int reason)
    {
        m_honor = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)((float)m_honor + value);
        if (value > 0)
        {
            // Both amounts are truncated to long: adding 12.7 to 100 reports 12 gained and a total
            // of 112.
            DataReportManager.instance.GetHonor(reason, (long)value, (long)m_honor);
        }
        SetHonor(m_honor,reason);
    }
}
