/*
 * Shows and grants a batch of lottery rewards. ShowAward fills the title and one grid item per
 * entry, using the first reward of each entry's reward id, and adds every reward to the player at
 * once. The Get button then only shows weapon tips, broadcasts a data change and destroys the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TenAwardUI : MonoBehaviour
{

    private Button getButton;
    private Text titleText;

    private Transform trans;

    private TenAwardItem[] TenAwardArray;

    private GameDefine.ObjectInfo[] curRewards;
    private List<LotteryData> curDataList = new List<LotteryData>();
    private int curReason;

    void Awake()
    {
        trans = transform;
        getButton = trans.Find("Board/Background/info/GetButton").GetComponent<Button>();
        titleText = trans.Find("Board/Background/info/TitleText").GetComponent<Text>();
        // The true argument also collects inactive items, so hidden grid slots are still found.
        TenAwardArray = trans.Find("Board/Background/info/Grid").GetComponentsInChildren<TenAwardItem>(true);

        getButton.onClick.AddListener(GetReward);
    }

    void GetReward()
    {
        int[] weaponIndexList = BuyManager.GetInstance().GoodIsHaveWeapon(curRewards);
        if (weaponIndexList.Length > 0)
        {
            PushManager.PushWeaponTip(weaponIndexList, EN_WEAPONTIPTYPE.e_GetSuccess);
        }
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        GameObject.Destroy(gameObject);
    }

    public void ShowAward(List<LotteryData> dataList, string rewardName, int reason)
    {
        titleText.text = rewardName;
        curDataList = dataList;
        curReason = reason;
        // Needs at least as many TenAwardItem slots as entries; curRewards[i] lines up with grid
        // slot i.
        curRewards = new GameDefine.ObjectInfo[curDataList.Count];
        for (int i = 0; i < curDataList.Count; ++i)
        {
            GameDefine.ObjectInfo[] goldInfo = RankManager.Instance.GetReward(curDataList[i].RewardID);
            curRewards[i] = goldInfo[0];
            // A final-reward entry that is not a weapon is shown with the z_diamond2 string passed
            // to Refresh.
            if (curDataList[i].FinalReward)
            {
                if (goldInfo[0].objectType == GameDefine.EN_ObjectType.ObjectWeapen)
                {
                    TenAwardArray[i].Refresh(goldInfo[0]);
                }
                else
                {
                    TenAwardArray[i].Refresh(goldInfo[0], "z_diamond2");
                }
            }
            else
            {
                TenAwardArray[i].Refresh(goldInfo[0]);
            }
        }
        // Granting happens here, when the panel is shown, not when Get is pressed.
        for (int i = 0; i < curRewards.Length; i++)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(curRewards[i], curReason);
        }
    }
}
