/*
 * Fills in the endless-mode result board when it starts: the final score, headshot and best-combo
 * counts, the coin and diamond rewards with their VIP bonus labels, and one entry per dropped item
 * in a scrolling row. Start first looks up the child widgets, because showMoney and
 * showSucessBoard read those fields. It then saves player data, switches to the success sound,
 * commits the rank score and reports the level. showMoney also registers an ad callback that
 * grants four times the shown rewards. showSucessBoard schedules the title animation, the endless
 * level end and button enabling on staggered timers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SucessBoardManager2 : MonoBehaviour
{
    private Text m_coinValue;
    private Text m_diamondValue;
    private Transform m_coinValuePercent;
    private Transform m_diamondValuePercent;
    private Text m_coinVipValue;
    private Text m_diamondVipValue;

    private Button m_returnChoose;
    private Button m_repeatGame;
    private Button m_facebookButton;

    private Transform m_success_ScrollZ;
    private Text m_allCountT;
    private Text m_headCountT;
    private Text m_comboMaxT;
    private Text m_vipPercent;

    void Start()
    {
        SdkManager.GetInstance().SettleAdCount();
        m_allCountT = transform.Find("endCounts/allCount").GetComponent<Text>();
        m_headCountT = transform.Find("endCounts/headCount").GetComponent<Text>();
        m_comboMaxT = transform.Find("endCounts/comboMax").GetComponent<Text>();
        m_vipPercent = transform.Find("endCounts/vipPercent").GetComponent<Text>();

        // for sucess board
        m_coinValue = this.transform.Find("passImg/goldImg/coin_value").GetComponent<Text>();
        m_diamondValue = this.transform.Find("passImg/diamondImg/diamond_value").GetComponent<Text>();
        m_coinValuePercent = this.transform.Find("passImg/goldImg/goldPercent");
        m_diamondValuePercent = this.transform.Find("passImg/diamondImg/dimondPercent");
        m_coinVipValue = m_coinValuePercent.Find("vipValue").GetComponent<Text>();
        m_diamondVipValue = m_diamondValuePercent.Find("vipValue").GetComponent<Text>();

        m_returnChoose = transform.Find("ok").GetComponent<Button>();
        m_repeatGame = transform.Find("repeat").GetComponent<Button>();

        m_facebookButton = transform.Find("FacebookButton").GetComponent<Button>();

        // Drop entries are instantiated under this transform, and ShowDropItem resizes it to fit
        // them.
        m_success_ScrollZ = this.transform.Find("sucess_ScrollP/sucess_ScrollZ");

        showMoney();
        showSucessBoard();

        // GameStatistics already added and saved this level's kills and headshots in the lifetime
        // and daily totals; this save repeats it.
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);

        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, true);
        AudioMusicManager.PlayEffectByID("BG_sucess", this.audio, 0, false, false);
        RankManager.Instance.CommitScore();

        DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 5);

        // add facebook listener
        m_facebookButton.onClick.AddListener(() => { SdkManager.GetInstance().doFacebookShare(); });
    }

    void OnDestroy()
    {
        // Removes the share listener added at the end of Start, along with any other listeners on
        // that button.
        m_facebookButton.onClick.RemoveAllListeners();
    }

    //显示金币奖励
    void showMoney()
    {
        // The score, headshot and combo values come from the endless results, and the two prefixes
        // are localized texts looked up by ID.
        m_allCountT.text = string.Format("{0}", GlobalLevelData.Instance.GetEndLessScore());
        SaveManager.Instance.SaveMaxScrollLevelScore("maxInfinite", false);
        m_headCountT.text = string.Format(ChooseTextHandle.getFontContent(717) + "{0}", EndlessCalculation.Instance.HeadCount);
        m_comboMaxT.text = string.Format(ChooseTextHandle.getFontContent(718)+ "{0}", EndlessCalculation.Instance.ComboMax);

        m_coinValue.text = GlobalLevelData.Instance.GetEndlessCoin().ToString();
        m_diamondValue.text = DropItemDataManger.Instance.GetDropItemNumByType(DropItemDataManger.EN_DropItemType.e_diamond).ToString();
        if (VipManage.GetInstance().GetIsBuyVip())
        {
            // The bonus getters return fractions that are scaled to percent for display, so a rate
            // of 0.5 shows as 50%.
            m_vipPercent.text = string.Format(ChooseTextHandle.getFontContent(719)+"{0}%", VipManage.GetInstance().GetScoreAdd() * 100);
            m_coinVipValue.text = "+" + VipManage.GetInstance().GetGoldAdd() * 100 + "%";
            m_diamondVipValue.text = "+" + VipManage.GetInstance().GetDiamondAdd() * 100 + "%";
        }
        else
        {
            // Without VIP the whole percent containers are hidden, which also hides the vipValue
            // labels that Start found under them.
            m_coinValuePercent.gameObject.SetActive(false);
            m_diamondValuePercent.gameObject.SetActive(false);
            m_vipPercent.gameObject.SetActive(false);
        }

        Debug.Log("+++ SucessBoardManager.showMoney : " + m_coinValue.text + " | " + m_diamondValue.text);

        AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.quintuple);
        // The callback reads the rewards back from the label text, so both labels must hold plain
        // integers when it fires or int.Parse throws. With a coin label of 250 it adds 1000 gold,
        // and a diamond label of 3 adds 12 diamonds.
        AdVedioCallBack.Instance.SetCallback(delegate()
        {
            GameDefine.ObjectInfo objectInfo = new GameDefine.ObjectInfo();
            objectInfo.objectType = GameDefine.EN_ObjectType.ObjectGold;
            objectInfo.objectNum = int.Parse(m_coinValue.text)*4;
            AddObjectManager.Instance.AddObjectByObjectInfo(objectInfo, 9);

            objectInfo = new GameDefine.ObjectInfo();
            objectInfo.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
            objectInfo.objectNum = int.Parse(m_diamondValue.text) * 4;
            AddObjectManager.Instance.AddObjectByObjectInfo(objectInfo, 9);
            string tipsInfo = "Get quintple reward!";
            Adunion4Unity.Instance.Toast(tipsInfo);
            Adunion4Unity.Instance.HiddenVideoIcon();
        });
    }

    void showSucessBoard()
    {
        ShowDropItem(m_success_ScrollZ);

        // The delays are staggered so the title animation plays first, the endless level end runs
        // next, and the buttons become usable a tenth of a second after that.
        TimerUtil.In(0.5f, showTitleEffect);
        TimerUtil.In(1.5f, LevelEnd);
        TimerUtil.In(1.6f, EnableButton);
    }

    void LevelEnd()
    {
        GlobalLevelData.Instance.InfiniteLevelEnd();
    }

    void showTitleEffect()
    {
        GameObject Ani = base.gameObject.transform.Find("Amin").gameObject;
        Ani.SetActive(true);
    }

    void EnableButton()
    {
        m_returnChoose.interactable = true;
        m_repeatGame.interactable = true;
    }

    // The adventure board lists its drops the same way.
    internal static void ShowDropItem(Transform _scrollZ)
    {
        // Adds one entry per key of the drop dictionary, filling in its icon, background,
        // localized name and count, then sizes the container to fit the entries.
        Dictionary<int, DropItem> DIC = DropItemDataManger.Instance.GetItems();
        GameObject Temp;
        foreach (int item in DIC.Keys)
        {
            Temp = Instantiate(Resources.Load("common/SucDropItem")) as GameObject;
            Temp.transform.SetParent(_scrollZ);
            // SetParent keeps the world transform by default, which changes the local scale under
            // a scaled parent, so the scale is reset to one.
            Temp.transform.localScale = Vector3.one;
            Sprite Spr = IconManager.Instance.GetSpriteOfItemByItemId(item);
            Image TempIcon = Temp.transform.Find("icon").GetComponent<Image>();
            TempIcon.sprite = Spr;

            Sprite bgSpr = IconManager.Instance.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem, item);
            Image tempBgIcon = Temp.transform.Find("iconbg").GetComponent<Image>();
            tempBgIcon.sprite = bgSpr;

            string ItemName = items.Instance().getById(item.ToString(), "items_name");
            Text TempIconName = Temp.transform.Find("name").GetComponent<Text>();
            TempIconName.text = ItemName;

            int ItemNuber = (int)DIC[item].itemCount;
            Text TempIconNumber = Temp.transform.Find("num").GetComponent<Text>();
            TempIconNumber.text = ItemNuber.ToString();
        }
        // Width grows by 100 per entry at a fixed height of 120: three drops give 300 by 120, and
        // no drops give a width of zero.
        _scrollZ.GetComponent<RectTransform>().sizeDelta = new Vector2(DIC.Count * 100, 120);
    }

    public void ExitButton()
    {
        vp_GlobalEvent.Send(EventName.END_PVP_BOARD);
    }
    public void repeatButton()
    {
        GameModeManager.Instance.RepeatBattle();
    }
}
