/*
 * Holds one weapon record in ObscuredInt fields; assigning WeaponID also looks up WeaponType from
 * the weapon config's wpn_type column by that ID.
 */
using CodeStage.AntiCheat.ObscuredTypes;
public class GunData
{ 
    private ObscuredInt m_WeaponID;
    public ObscuredInt UniqueID;
    public ObscuredInt WeaponStar;
    //0 未拥有 1 已经拥有
    public ObscuredInt Status;
    public ObscuredInt WeaponBreak;
    //武器类型
    public int WeaponType;
    public ObscuredInt SkillUniqueID;

	public GunData ()
	{
	}

    public ObscuredInt WeaponID
    {
        get { return m_WeaponID; }
        set
        {
            m_WeaponID = value;
            WeaponType = wpnConfig.Instance().getIntById(m_WeaponID.ToString(), "wpn_type");
        }
    }
}
