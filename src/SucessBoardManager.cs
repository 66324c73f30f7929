using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Victory board for adventure levels: shows the level's kills, headshots and best combo, coin and
/// diamond rewards with VIP bonuses and the dropped items, grants the level's coin and EXP, and
/// records the pass with one star for each objective met. Its next and repeat buttons run the
/// StartBattle beside it (NextLevelBattle, StartLoading).
/// </summary>
public class SucessBoardManager : MonoBehaviour
{
    void Start()
    {
        int levelNum = (int)GlobalLevelData.Instance.levelNum;
        int coin = (int)MissionInfo.GetMissonAward(levelNum, (int)MissionManager.EN_GlobalMissionType.Coin);
        PlayerDataManager.GetInstance().MoneyChange(coin);
        vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA).AddExp(MissionInfo.GetMissonAward(levelNum, (int)MissionManager.EN_GlobalMissionType.Exp));

        transform.Find("endCounts/killCount").GetComponent<Text>().text = ChooseTextHandle.getFontContent(706) + GameStatistics.GetKillEnemyCount();
        transform.Find("endCounts/headCount").GetComponent<Text>().text = ChooseTextHandle.getFontContent(717) + GameStatistics.GetHitHeadCount();
        transform.Find("endCounts/comboMax").GetComponent<Text>().text = ChooseTextHandle.getFontContent(718) + GameStatistics.GettMaxCommboCount();
        // The coin shown is the level's reward and the gold picked up.
        showMoney(coin + DropItemDataManger.Instance.GetDropRealItemNumByType(DropItemDataManger.GOLD_ID));
        SucessBoardManager2.ShowDropItem(transform.Find("sucess_ScrollP/sucess_ScrollZ"));

        // The objectives are the level's obj_N columns, as the pause board shows them.
        string id = GlobalLevelData.GetAdventrureLevelId(levelNum);
        int stars = 0;
        for (int i = 1; i <= 3; i++)
        {
            if (MissionInfo.isFinishMission(level.Instance().getIntById(id, "obj_" + i + "_type"), level.Instance().getFloatById(id, "obj_" + i + "_param")))
            {
                stars++;
            }
        }
        SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].PassLevel(levelNum, stars);
        SaveManager.Instance.SaveModeData((int)EN_MODETYPE.E_Adventure);
        GameStatistics.SaveLevelData(levelNum);
    }

    void showMoney(int _coin)
    {
        Text coinValue = transform.Find("passImg/goldImg/coin_value").GetComponent<Text>();
        coinValue.text = _coin.ToString();
        transform.Find("passImg/diamondImg/diamond_value").GetComponent<Text>().text = DropItemDataManger.Instance.GetDropItemNumByType(DropItemDataManger.EN_DropItemType.e_diamond).ToString();
        Transform coinPercent = transform.Find("passImg/goldImg/goldPercent");
        Transform diamondPercent = transform.Find("passImg/diamondImg/dimondPercent");
        // Without VIP the bonus labels are hidden.
        coinPercent.gameObject.SetActive(VipManage.GetInstance().GetIsBuyVip());
        diamondPercent.gameObject.SetActive(VipManage.GetInstance().GetIsBuyVip());
        coinPercent.Find("vipValue").GetComponent<Text>().text = "+" + VipManage.GetInstance().GetGoldAdd() * 100 + "%";
        diamondPercent.Find("vipValue").GetComponent<Text>().text = "+" + VipManage.GetInstance().GetDiamondAdd() * 100 + "%";
        Debug.Log("+++ SucessBoardManager.showMoney : " + coinValue.text);
    }

    public void ExitButton()
    {
        vp_GlobalEvent.Send(EventName.END_PVP_BOARD);
    }
}
