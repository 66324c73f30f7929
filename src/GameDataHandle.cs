/*
 * Lazily created singleton that forwards incoming role, weapon and item data into
 * PlayerDataManager. Data that looks empty is skipped.
 */
using UnityEngine;

/// <summary>
/// 数据操作工具类
/// </summary>
public class GameDataHandle
{
    private static GameDataHandle m_GameDataHandle;

    private static readonly object locker = new object();

    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    public static GameDataHandle GetInstance()
    {
        // The lock makes the null check and creation one step, so concurrent first calls share one
        // instance.
        lock(locker)
        {
            if (m_GameDataHandle == null)
            {
                m_GameDataHandle = new GameDataHandle();
            }
        }

        return m_GameDataHandle;
    }

    /// <summary>
    /// 获取玩家数据
    /// </summary>
    /// <param name="_data"></param>
    public void SetPlayerData(GameDefine.P_RoleData _data)
    {
        // A zero m_UniqueID is treated as no role, leaving the stored player data unchanged.
        if (_data.m_UniqueID != 0)
        {
            PlayerDataManager.GetInstance().SetPlayerData(_data);
        }
    }

    /// <summary>
    /// 保存玩家数据
    /// </summary>
    public void SavePlayerData(GameDefine.P_RoleData _data)
    {
    }

    /// <summary>
    /// 获取玩家武器包
    /// </summary>
    /// <param name="_data"></param>
    public void SetPlayerWeaponPackageData(GameDefine.P_WeaponData[] _data)
    {
        // An empty array is ignored, so previously stored weapons stay.
        if (_data.Length > 0)
        {
            PlayerDataManager.GetInstance().P_weaponData = _data;
        }
    }

    /// <summary>
    /// 获取玩家道具包
    /// </summary>
    /// <param name="_data"></param>
    public void SetPlayerItemData(GameDefine.P_ItemData[] _data)
    {
        // As with weapons, an empty item array keeps the earlier items.
        if (_data.Length > 0)
        {
            PlayerDataManager.GetInstance().P_itemData = _data;
        }
    }      
}
