using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// The player's energy (stamina), saved between runs. It comes back by one every renew_time
// minutes up to renew_max (physical_strength_renew); a new player starts full.
public class EnergyMgr
{
    private const string SAVE_KEY = "Energy";
    private const string TIME_KEY = "EnergyTime";
    private static EnergyMgr m_instance = new EnergyMgr();
    private ObscuredInt m_energy;
    // The time the next renewal counts from.
    private DateTime m_renewTime = DateTime.Now;

    public static EnergyMgr Instance
    {
        get { return m_instance; }
    }

    public void Init()
    {
        CSVReader renew = physical_strength_renew.Instance();
        int max = renew.getInt(0, "renew_max");
        int minutes = renew.getInt(0, "renew_time");
        DateTime last = new DateTime(long.Parse(PlayerPrefs.GetString(TIME_KEY, DateTime.Now.Ticks.ToString())));
        int renewed = (int)((DateTime.Now - last).TotalMinutes / minutes);
        m_energy = PlayerPrefs.GetInt(SAVE_KEY, max);
        if (m_energy < max)
        {
            m_energy = Mathf.Min(max, m_energy + renewed);
        }
        m_renewTime = m_energy >= max ? DateTime.Now : last.AddMinutes(renewed * minutes);
        Save();
    }

    public void AddEnergy(int num)
    {
        // The renewal clock starts when the energy drops below the maximum.
        int max = physical_strength_renew.Instance().getInt(0, "renew_max");
        if (m_energy >= max && m_energy + num < max)
        {
            m_renewTime = DateTime.Now;
        }
        m_energy = m_energy + num;
        Save();
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    // Spends energy; refused when there is not enough.
    public bool CostEnergy(int num)
    {
        if (m_energy < num)
        {
            return false;
        }
        AddEnergy(-num);
        return true;
    }

    private void Save()
    {
        PlayerPrefs.SetInt(SAVE_KEY, m_energy);
        PlayerPrefs.SetString(TIME_KEY, m_renewTime.Ticks.ToString());
        PlayerPrefs.Save();
    }
}
