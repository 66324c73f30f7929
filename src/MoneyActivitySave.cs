/*
 * Persists the activities' state in PlayerPrefs. SaveAll writes the grow-up join flag, reward
 * counter and one key per m_isGetReward element ("m_isGetReward" plus the index), then the
 * WealthChange index, one key per m_getDiamonds element and m_isOpenMoney; LoadAll reads the same
 * keys back. Missing keys read as 0, meaning not joined and nothing collected.
 */
using UnityEngine;

public class MoneyActivitySave  {

    public static void SaveActivityRmb()
    {
        // m_rmb is only written while m_isOpenMoney is 1.
        if (MoneyActivityChange.m_isOpenMoney == 1)
        {
            PlayerPrefs.SetInt("activity_rmb", MoneyActivityChange.m_rmb);
        }
    }

    public static void LoadActivityRmb()
    {
        // Read regardless of that flag; with no saved key this gives 0, which fails IsCanBuy.
        MoneyActivityChange.m_rmb = PlayerPrefs.GetInt("activity_rmb");
    }

    public static void SaveAll()
    {
        //成长活动
        PlayerPrefs.SetInt("m_yet_join", GrowUpActivity.m_yet_join);
        PlayerPrefs.SetInt("m_reward_id", GrowUpActivity.m_reward_id);

        for (int i = 0; i < GrowUpActivity.m_isGetReward.Length; ++i)
        {
            PlayerPrefs.SetInt("m_isGetReward" + i, GrowUpActivity.m_isGetReward[i]);
        }

        //富翁活动
        PlayerPrefs.SetInt("m_wealthIndex", WealthChange.m_wealthIndex);

        for (int i = 0; i < WealthChange.m_getDiamonds.Length; ++i)
        {
            PlayerPrefs.SetInt("m_getDiamonds" + i, WealthChange.m_getDiamonds[i]);
        }

        PlayerPrefs.SetInt("money_m_isOpen", MoneyActivityChange.m_isOpenMoney);
    }

    public static void LoadAll()
    {
        //成长活动
        GrowUpActivity.m_yet_join = PlayerPrefs.GetInt("m_yet_join");
        GrowUpActivity.m_reward_id = PlayerPrefs.GetInt("m_reward_id");

        // Bounds come from the arrays' current lengths, so only as many keys are read as each
        // array holds.
        for (int i = 0; i < GrowUpActivity.m_isGetReward.Length; ++i)
        {
            GrowUpActivity.m_isGetReward[i] = PlayerPrefs.GetInt("m_isGetReward" + i);
        }

        //富翁活动
        WealthChange.m_wealthIndex = PlayerPrefs.GetInt("m_wealthIndex");

        for (int i = 0; i < WealthChange.m_getDiamonds.Length; ++i)
        {
            WealthChange.m_getDiamonds[i] = PlayerPrefs.GetInt("m_getDiamonds" + i);
        }

        MoneyActivityChange.m_isOpenMoney = PlayerPrefs.GetInt("money_m_isOpen");

    }


}
