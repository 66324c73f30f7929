/*
 * Keeps the in-memory list of weapons plus a running unique-ID counter, both loaded from
 * SaveManager by InitData, which has to run before any member touches dataList. Each new gun gets
 * the next counter value as its UniqueID. AddGun saves both the counter and the gun, while
 * AddGunNoSave changes only memory. UseGun puts a gun into the player slot for its weapon type and
 * broadcasts refresh events. Compatible back-fills guns for equipped slots that have no UniqueID.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GunDataManager
{
    private static GunDataManager m_instance;

    /// <summary>
    /// Lazily created singleton; the second null check inside the lock stops two threads that both
    /// saw null from each creating an instance.
    /// </summary>
    public static GunDataManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                        m_instance = new GunDataManager();
                }
            }
            return m_instance;
        }
    }

    private static readonly object lockHelper = new object();
    private List<GunData> dataList;
    private ObscuredInt indexID;

    public void InitData()
    {
        //加载武器信息
        dataList = SaveManager.Instance.LoadGunData();
        indexID = SaveManager.Instance.LoadGunDataIndex();
    }

    public void AddID()
    {
        // The counter is saved at once so unique IDs are not reused after a restart; a stored
        // counter of 5 gives the next gun UniqueID 6.
        indexID++;
        SaveManager.Instance.SaveGunDataIndex(indexID);
    }

    public GunData AddGun(int weaponID, int star)
    {
        AddID();
        GunData data = new GunData();
        data.UniqueID = indexID;
        data.WeaponID = weaponID;
        data.WeaponStar = star;
        data.Status = 1;
        data.WeaponBreak = 0;
        data.SkillUniqueID = SkillDataManager.Instance.GetSkillUniqueID(data.WeaponID);

        //添加武器
        dataList.Add(data);
        SaveManager.Instance.SaveGunData(data);
        return data;
    }

    /// <summary>
    /// Works like AddGun, except that neither the counter nor the gun is saved and the skill ID
    /// comes from the no-save lookup. The gun therefore lasts only until the list is reloaded.
    /// </summary>
    public GunData AddGunNoSave(int weaponID, int star)
    {
        indexID++;
        GunData data = new GunData();
        data.UniqueID = indexID;
        data.WeaponID = weaponID;
        data.WeaponStar = star;
        data.Status = 1;
        data.WeaponBreak = 1;
        data.SkillUniqueID = SkillDataManager.Instance.GetSkillUniqueIDNoSave(data.WeaponID);
        //添加武器
        dataList.Add(data);
        return data;
    }

    /// <summary>
    /// WeaponType is 1-based, so a gun of type 1 goes into P_weaponData[0]. The FIGHTNUMCHANGE
    /// event is the one the fight capital display listens for.
    /// </summary>
    public void UseGun(GunData data)
    {
        //使用武器
        PlayerDataManager.GetInstance().P_weaponData[data.WeaponType - 1].m_UniqueID = data.UniqueID;
        PlayerDataManager.GetInstance().ChangeWeaponInPackage(data.WeaponType - 1, data.WeaponID, data.WeaponStar);

        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
    }

    /// <summary>
    /// Uses the first gun in the list whose WeaponID matches.
    /// </summary>
    public void UseGun(int weaponID)
    {
        GunData data = null;
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].WeaponID == weaponID)
            {
                data = dataList[i];
                break;
            }
        }
        UseGun(data);
    }

    /// <summary>
    /// Linear search returning the first gun with this UniqueID, or null when none matches.
    /// </summary>
    public GunData QueryGun(int uniqueID)
    {
        int count = dataList.Count;
        for (int i = 0; i < count; i++)
        {
            if (dataList[i].UniqueID == uniqueID)
            {
                return dataList[i];
            }
        }
        return null;
    }

    public GunData GetGunDataByWeaponID(int weaponID)
    {
        int count = dataList.Count;
        for (int i = 0; i < count; i++)
        {
            if (dataList[i].WeaponID == weaponID)
            {
                return dataList[i];
            }
        }
        return null;
    }

    public void SetGunStar(int id, int star)
    {
        GunData data = QueryGun(id);
        data.WeaponStar = star;
        SaveManager.Instance.SaveGunData(data);
    }

    /// <summary>
    /// An unknown ID is logged and the call returns without removing anything.
    /// </summary>
    public void DelGun(int uniqueID)
    {
        GunData data = QueryGun(uniqueID);
        if (data == null)
        {
            LogSystem.Logger.Log("ID:" + uniqueID + ChooseTextHandle.getFontContent(670));
            return;
        }
        DelGun(data);
    }

    public void DelGun(GunData data)
    {
        dataList.Remove(data);
        //删除装备数据
        SaveManager.Instance.DelGunData(data);
    }

    public int GetTotalGun()
    {
        return dataList.Count;
    }

    public List<GunData> GetTotalGunData()
    {
        return dataList;
    }

    public bool IsHaveGun(GunData data)
    {
        return dataList.Contains(data);
    }

    public int GetSameGun(int weaponID)
    {
        int count = 0;
        int num = dataList.Count;
        for (int i = 0; i < num; i++)
        {
            if (dataList[i].WeaponID == weaponID)
            {
                count++;
            }
        }
        return count;
    }

    public bool IsHaveGunByType(int type)
    {
        int num = dataList.Count;
        for (int i = 0; i < num; i++)
        {
            if (dataList[i].WeaponType == type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike GetGunDataByWeaponID, this loop does not break, so the last matching gun is returned.
    /// </summary>
    private GunData CompatibleProccess(int weaponID)
    {
        GunData data = null;
        int count = dataList.Count;
        for (int j = 0; j < count; j++)
        {
            if (dataList[j].WeaponID == weaponID)
            {
                data = dataList[j];
            }
        }
        return data;
    }

    /// <summary>
    /// For each of the three player weapon slots with no UniqueID, links the slot to a gun in the
    /// list, creating and saving one when no gun has that weapon ID. A stored ID above 10000 is
    /// divided by 1000 first, so 12003 becomes 12 by integer division. The slot is then rewritten
    /// from the gun's own ID and star.
    /// </summary>
    public void Compatible()
    {

        for (int i = 0; i < 3; i++)
        {
            if (PlayerDataManager.GetInstance().P_weaponData[i].m_UniqueID == 0)
            {
                int weaponID = 0;
                if (PlayerDataManager.GetInstance().P_weaponData[i].m_weaponID > 10000)
                {
                    weaponID = PlayerDataManager.GetInstance().P_weaponData[i].m_weaponID / 1000;
                }
                else
                {
                    weaponID = PlayerDataManager.GetInstance().P_weaponData[i].m_weaponID;
                }

                if (weaponID > 0)
                {
                    GunData data = (CompatibleProccess(weaponID));
                    if (data == null)
                    {
                        data = AddGun(weaponID, PlayerDataManager.GetInstance().P_weaponData[i].m_weaponStar);
                    }
                    PlayerDataManager.GetInstance().P_weaponData[i].m_UniqueID = data.UniqueID;
                    PlayerDataManager.GetInstance().P_weaponData[i].m_weaponID = data.WeaponID;
                    PlayerDataManager.GetInstance().P_weaponData[i].m_weaponStar = data.WeaponStar;
                }
            }
        }
    }

    /// <summary>
    /// True when no guns are loaded.
    /// </summary>
    public bool IsNeedTurnSave()
    {
        return dataList.Count == 0 ? true : false;
    }

    /// <summary>
    /// Returns the CRC that MgLib computes for classes.dex under the app data path, or 0 if that
    /// call throws.
    /// </summary>
    public uint GetMglibValue()
    {
        uint _maglibValue = 0;
        try
        {
            _maglibValue = MgLib.CheckCrcInAPK(UnityEngine.Application.dataPath, "classes.dex");
            return _maglibValue;
        }
        catch (System.Exception)
        {
            return _maglibValue;
        }
    }
}
