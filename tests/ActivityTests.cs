// Activities, sign-in, tasks, draws and cd-keys, opened from the lobby.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives activity screens of a lobby built by ShopTests.Lobby. Each test adds the screen scripts
/// to loaded prefabs, opens the screen, works it through clicks, direct calls, Engine.Run and
/// Play.Until, and checks balances, PlayerPrefs, server records and which objects are active.
/// Claims are mostly tried more than once, so that a single grant is what gets proven. Every test
/// ends by requiring Engine.Errors to be empty, so an error logged anywhere fails it.
/// </summary>
public class ActivityTests
{
    /// <summary>
    /// Balances are read again on each access, so tests copy them into locals before an action and
    /// compare afterwards.
    /// </summary>
    private static int Gold { get { return ShopTests.Gold; } }
    private static int Diamonds { get { return ShopTests.Diamonds; } }

    private static void Click(Transform t, string path = null)
    {
        ShopTests.Click(t, path);
    }

    /// <summary>
    /// Returns the loaded asset's root transform without making an instance; a missing path fails
    /// here with a null reference.
    /// </summary>
    private static Transform Prefab(string path)
    {
        return Resources.Load<GameObject>(path).transform;
    }

    /// <summary>
    /// A missing child or Text component throws, failing the test at that lookup.
    /// </summary>
    private static string TextAt(Transform t, string path)
    {
        return t.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void MonthlySignInGrantsTheDayOnceByServerTimeAndUnlocksTheTotals()
    {
        MainUiControl ui = ShopTests.Lobby();
        // The server clock is set to the day after the stored LastDays, so today's sign-in is
        // claimable; the finally block sets it back to null for other tests.
        GameServer.Server.Time = new DateTimeOffset(2031, 5, 20, 12, 0, 0, TimeSpan.Zero);
        try
        {
            // Four days already signed this month and the last one yesterday: the expected count
            // goes from 4 to 5 and LastDays from 19 to 20.
            PlayerPrefs.SetInt("attendanceMonthDays", 4);
            PlayerPrefs.SetInt("LastYear", 2031);
            PlayerPrefs.SetInt("LastMonth", 5);
            PlayerPrefs.SetInt("LastDays", 19);
            // The sign-in center as its prefab holds it.
            Transform center = Prefab("PreLoadUI/SignInCenter");
            // The scripts are added to the prefab's parts before the center is opened, and the
            // opened copy is then found by type.
            center.Find("Board/rightBoard/scollAdd/allAddAward").gameObject.AddComponent<AttendanceAdd>();
            Transform month = center.Find("Board/leftBoard/month");
            month.Find("scroll");
            month.gameObject.AddComponent<AttendanceMonth>();
            ui.OpenNewSignInCenter();
            AttendanceMonth att = UnityEngine.Object.FindObjectOfType<AttendanceMonth>();
            Text days = att.transform.parent.Find("monthTitle/monthText").GetComponent<Text>();
            // Waits until 31 items exist under scroll before reading the day count.
            att.TryShow();
            Assert.True(Play.Until(() => att.transform.Find("scroll").childCount == 31));
            Assert.Equal("4", days.text);

            int gold = Gold;
            // The button is clicked again through its label; a gain of exactly 1500 gold shows the
            // day is granted once.
            Click(att.transform.parent, "monthBtm/Button");
            Click(att.transform.parent, "monthBtm/Button/Text");
            Assert.Equal(gold + 1500, Gold);
            Assert.Equal("5", days.text);
            Assert.Equal(20, PlayerPrefs.GetInt("LastDays"));
            // The item numbered by the new count, 5, shows as finished.
            Assert.True(att.transform.Find("scroll/attItem_5/FinishImage").gameObject.activeSelf);

            // The second row's claim button is shown at five days and the third row's is not. Two
            // clicks on the second row add 50 diamonds once.
            Transform rows = UnityEngine.Object.FindObjectOfType<AttendanceAdd>().transform.Find("Grid");
            Assert.True(rows.GetChild(1).Find("GetButton").gameObject.activeSelf);
            Assert.False(rows.GetChild(2).Find("GetButton").gameObject.activeSelf);
            int diamonds = Diamonds;
            Click(rows.GetChild(1), "GetButton");
            Click(rows.GetChild(1), "GetButton");
            Assert.Equal(diamonds + 50, Diamonds);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            GameServer.Server.Time = null;
        }
    }

    [Fact]
    public void ActivityPanelsListTheirTasksWithProgressAndAFinishedOneIsClaimedOnce()
    {
        MainUiControl ui = ShopTests.Lobby();
        Transform canvas = Prefab("PreLoadUI/ActivityCanvas");
        canvas.Find("ModeTwelve").gameObject.AddComponent<ActModeTwelve>();
        canvas.Find("ModeTwo").gameObject.AddComponent<ActModeTwo>();
        // Twelve grenade uses are recorded before the panel opens, and the Grenadier row reads
        // them as 12/20.
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.Grenade, 12);
        WeaponDataManager.instance.weaponUnLock(1304);
        ui.OpenActCenter();
        // A tenth of a second of engine time lets the opened panels fill in before their children
        // are read.
        Engine.Run(0.1f);

        Transform grid = UnityEngine.Object.FindObjectOfType<ActModeTwelve>().transform.Find("ScrollRect/Grid");
        Assert.Equal(3, grid.childCount);
        Assert.Equal("Grenadier", TextAt(grid.GetChild(1), "TitleText"));
        Assert.Equal("12/20", TextAt(grid.GetChild(1), "NumText"));
        Assert.Equal("0/5", TextAt(grid.GetChild(2), "NumText"));

        Transform two = UnityEngine.Object.FindObjectOfType<ActModeTwo>().transform;
        Assert.False(two.Find("GotoButton").gameObject.activeSelf);
        int diamonds = Diamonds;
        // GetButton is clicked twice before GotButton shows and once after. Engine.Run then lets
        // any late grant land, and the total must still be 200.
        Click(two, "GetButton");
        Click(two, "GetButton");
        Assert.True(Play.Until(() => two.Find("GotButton").gameObject.activeSelf));
        Click(two, "GetButton");
        Engine.Run(0.5f);
        Assert.Equal(diamonds + 200, Diamonds);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ChapterAndDailyCardsShowProgressAndGrantTheirRewardsOnce()
    {
        MainUiControl ui = ShopTests.Lobby();
        Transform canvas = Prefab("PreLoadUI/ActivityCanvas");
        canvas.Find("ModeOne").gameObject.AddComponent<ActModeOne>();
        canvas.Find("ModeSix").gameObject.AddComponent<ActModeSix>();
        // Three chapters and 50 kills before opening. The chapter card reads 3/3 and 3/5 and keeps
        // GetButton hidden.
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.Act_Chapter, 3);
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.KillEnemy, 50);
        ui.OpenActCenter();
        Engine.Run(0.1f);

        Transform chapter = UnityEngine.Object.FindObjectOfType<ActModeOne>().transform.Find("ScrollRect/Grid").GetChild(1);
        Assert.Equal("3/3", TextAt(chapter, "TaskItem_1/NumText"));
        Assert.Equal("3/5", TextAt(chapter, "TaskItem_2/NumText"));
        Assert.False(chapter.Find("GetButton").gameObject.activeSelf);
        // Two more chapters bring the second task to 5; the menu is then hidden and shown again
        // before GetButton is used.
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.Act_Chapter, 2);
        MainFunc.m_activityMenu.SetActive(false);
        MainFunc.m_activityMenu.SetActive(true);
        int gold = Gold;
        int diamonds = Diamonds;
        Click(chapter, "GetButton");
        Assert.True(Play.Until(() => chapter.Find("GotButton").gameObject.activeSelf));
        // GetAward is called again after the claim; gold must rise by 5000 and diamonds by 50 only
        // once.
        chapter.GetComponent<UIChapterItem>().GetAward();
        Engine.Run(0.5f);
        Assert.Equal(gold + 5000, Gold);
        Assert.Equal(diamonds + 50, Diamonds);
        MainFunc.m_activityMenu.SetActive(false);
        MainFunc.m_activityMenu.SetActive(true);
        Engine.Run(0.1f);
        // The next chapter opens the day after the claim, and says so.
        Assert.Equal("第2章明日开启", TextAt(chapter.parent.GetChild(2), "TitleText"));

        // The Hunter card is claimable from the 50 kills recorded earlier.
        Transform hunter = UnityEngine.Object.FindObjectOfType<ActModeSix>().transform.Find("ScrollRect/Grid").GetChild(1);
        Assert.Equal("Hunter", TextAt(hunter, "TitleText"));
        Assert.True(hunter.Find("GetButton").gameObject.activeSelf);
        Click(hunter, "GetButton");
        Assert.True(Play.Until(() => hunter.Find("GotButton").gameObject.activeSelf));
        hunter.GetComponent<UITaskItem>().GetAward();
        Engine.Run(0.5f);
        // Measured from the gold taken before the chapter claim: 7000 - 5000 means the Hunter card
        // paid 2000, once despite the extra GetAward.
        Assert.Equal(gold + 7000, Gold);
        Assert.Empty(Engine.Errors);
    }

    // The money activity as the SDK reports it running.
    private static void ReportTheMoneyActivity()
    {
        // Each call makes a new manager object; the test waits on the static flag the callback
        // sets, which PayWhileTheMoneyActivityRuns checks first so it reports only once.
        BuyCallBackManager sdk = new GameObject("BuyCallBackManager").AddComponent<BuyCallBackManager>();
        sdk.MoneyActivityCallBack("{\"Status\":1,\"StartTime\":\"2020/01/01\",\"Deadline\":\"2099/12/31\"}");
        Assert.True(Play.Until(() => BuyCallBackManager.m_isOpenMoneyActivity));
    }

    // A paid purchase that counts into the running money activity.
    private static void PayWhileTheMoneyActivityRuns(BuyManager.EN_KindType pack)
    {
        if (!BuyCallBackManager.m_isOpenMoneyActivity)
        {
            ReportTheMoneyActivity();
        }
        // Clears the pay callback, buys the id looked up for the pack, then completes the purchase
        // through handleResult with a fixed result string.
        AdPayCallback.Instance.SetCallback(null);
        SdkManager.GetInstance().Buy(BuyManager.GetInstance().GetBuyIdBuKindId(pack));
        AdPayCallback.Instance.handleResult("1,0,0");
    }

    [Fact]
    public void GrowthFundCostsDiamondsOnceAndPaysItsStepsInTableOrder()
    {
        MainUiControl ui = ShopTests.Lobby();
        Transform entry = ui.transform.Find("PanelPresent/MoneyActivity");
        // The lobby entry stays hidden until a money activity is reported.
        Assert.False(entry.gameObject.activeSelf);
        PayWhileTheMoneyActivityRuns(BuyManager.EN_KindType.e_SmallDiamond);
        // The small diamond pack adds 6 to activity_rmb.
        Assert.Equal(6, PlayerPrefs.GetInt("activity_rmb"));
        // The lobby shows the running activity's entry, its tip saying the fund can be joined.
        Assert.True(entry.gameObject.activeSelf);
        Assert.True(entry.Find("TipImg").gameObject.activeSelf);
        Prefab("MoneyActivity/moneyActivity").gameObject.AddComponent<MoneyActivityChange>();
        Prefab("MoneyActivity/growUpActivity").gameObject.AddComponent<GrowUpActivity>();
        Click(entry);
        MoneyActivityChange.m_moneyActivity.GetComponent<MoneyActivityChange>().OpenGrowUp();
        Engine.Run(0.1f);
        GrowUpActivity fund = UnityEngine.Object.FindObjectOfType<GrowUpActivity>();
        Transform board = fund.transform.Find("growUpCanvas/moneyBoard");
        // Join and each step's reward are attached to their buttons here so that Click reaches
        // them.
        board.Find("btnImage/enter").GetComponent<Button>().onClick.AddListener(fund.JoinBtn);
        Transform content = board.Find("Scoll/Content");
        foreach (GrowUpCell cell in content.GetComponentsInChildren<GrowUpCell>())
        {
            cell.transform.Find("enter").GetComponent<Button>().onClick.AddListener(cell.GetReward);
        }
        // At level 12 the later checks expect two steps to pay and the third not.
        PlayerDataManager.GetInstance().P_playerData.m_level = 12;

        int diamonds = Diamonds;
        // Joining before enough has been paid costs nothing. After the gigantic pack, two clicks
        // take 1000 once.
        Click(board, "btnImage/enter");
        Assert.Equal(diamonds, Diamonds);
        PayWhileTheMoneyActivityRuns(BuyManager.EN_KindType.e_GiganticDiamond);
        diamonds = Diamonds;
        Click(board, "btnImage/enter");
        Click(board, "btnImage/enter");
        Assert.Equal(diamonds - 1000, Diamonds);

        Transform first = content.GetChild(0), second = content.GetChild(1), third = content.GetChild(2);
        // Tries the second step before the first, repeats the first, and ends on the third; only a
        // net 200 + 300 after the 1000 join is accepted.
        Click(second, "enter");
        Click(first, "enter");
        Click(first, "enter");
        Click(second, "enter");
        Click(third, "enter");
        Assert.Equal(diamonds - 1000 + 200 + 300, Diamonds);
        // With the fund joined and its steps claimed, the entry's tip goes away.
        Assert.False(entry.Find("TipImg").gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MoneyActivityKeepsTheRechargeAndPaysAWealthJoinAndSpringEntriesLeadToTheirOffers()
    {
        // One fresh directory backs both Lobby calls, so the second lobby loads what the first
        // saved.
        string dir = Play.Fresh();
        ShopTests.Lobby(dir);
        PayWhileTheMoneyActivityRuns(BuyManager.EN_KindType.e_SmallDiamond);
        // Joined to the growth fund, at the level of its first step.
        PlayerPrefs.SetInt("m_yet_join", 1);
        PlayerDataManager.GetInstance().AddExp(1000);
        PlayerPrefs.Save();
        MainUiControl ui = ShopTests.Lobby(dir);
        // The reloaded lobby still holds the 6 recharged before the save.
        Assert.Equal(6, (int)MoneyActivityChange.m_rmb);
        Prefab("MoneyActivity/moneyActivity").gameObject.AddComponent<MoneyActivityChange>();
        Prefab("MoneyActivity/wealthActivity").gameObject.AddComponent<WealthChange>();
        ReportTheMoneyActivity();
        Assert.True(ui.transform.Find("PanelPresent/MoneyActivity/TipImg").gameObject.activeSelf);
        Click(ui.transform, "PanelPresent/MoneyActivity");
        MoneyActivityChange.m_moneyActivity.GetComponent<MoneyActivityChange>().OpenWealth();
        int diamonds = Diamonds;
        UnityEngine.Object.FindObjectOfType<WealthChange>().JoinBtn();
        // Joining costs 100 and pays the first entry of m_getDiamonds, which must lie in 110..200.
        // For example, 150 paid gives a net of +50.
        int paid = WealthChange.m_getDiamonds[0];
        Assert.InRange(paid, 110, 200);
        Assert.Equal(diamonds - 100 + paid, Diamonds);
        // The wealth index moves on to 1 after one join.
        Assert.Equal(1, PlayerPrefs.GetInt("m_wealthIndex"));

        Transform spring = Prefab("PreLoadUI/ActivityCanvas").Find("Spring/Scroll/View/Content");
        spring.Find("Activity_1").gameObject.AddComponent<SpringActivityEvent>();
        spring.Find("Activity_4").gameObject.AddComponent<SpringActivityEvent>();
        ui.OpenActCenter();
        Engine.Run(0.1f);
        Transform entries = MainFunc.m_activityMenu.transform.Find("Spring/Scroll/View/Content");
        // Activity_1 keeps the activity menu and opens a dialog board.
        entries.Find("Activity_1").GetComponent<SpringActivityEvent>().EnterActivity();
        Assert.True(MainFunc.m_activityMenu.activeSelf);
        Assert.NotNull(GameObject.Find("DialogBoard(Clone)"));
        // Activity_4 closes the activity menu and opens the shop.
        entries.Find("Activity_4").GetComponent<SpringActivityEvent>().EnterActivity();
        Assert.False(MainFunc.m_activityMenu.activeSelf);
        Assert.True(MainFunc.m_shopMenu.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DrawResultsShowTheBatchAndGrantIt()
    {
        ShopTests.Lobby();
        Transform prefab = Prefab("common/TenAwardBoard");
        for (int i = 0; i < 10; i++)
        {
            // TenAwardItem goes on Item0 to Item9 before TenAwardUI is added, so the board has its
            // item scripts when it is copied.
            prefab.Find("Board/Background/info/Grid/Item" + i).gameObject.AddComponent<TenAwardItem>();
        }
        prefab.gameObject.AddComponent<TenAwardUI>();
        // The draws that open this board are not in the first commit: the board as a draw shows it.
        TenAwardUI board = ((GameObject)UnityEngine.Object.Instantiate(prefab.gameObject)).GetComponent<TenAwardUI>();
        List<LotteryData> draws = new List<LotteryData>();
        foreach (int id in new[] { 1, 2, 3 })
        {
            // Three draws with ids 1 to 3; only the third is marked final.
            draws.Add(new LotteryData { RewardID = id, FinalReward = id == 3 });
        }
        int gold = Gold;
        int diamonds = Diamonds;
        // Showing the batch grants it at once: 2000 gold and 70 diamonds, with the third item
        // showing X50 and the diamond icon.
        board.ShowAward(draws, "Draw x3", 72);
        Transform grid = board.transform.Find("Board/Background/info/Grid");
        Assert.Equal("X2000", TextAt(grid, "Item0/NumText"));
        Assert.Equal("X50", TextAt(grid, "Item2/NumText"));
        Assert.Equal("z_diamond2", grid.Find("Item2/Icon").GetComponent<Image>().sprite.name);
        Assert.Equal(gold + 2000, Gold);
        Assert.Equal(diamonds + 70, Diamonds);
        // GetButton closes the board without granting again.
        Click(board.transform, "Board/Background/info/GetButton");
        Assert.Null(UnityEngine.Object.FindObjectOfType<TenAwardUI>());
        Assert.Equal(diamonds + 70, Diamonds);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CdKeyIsSentToTheServerItsGoodsGrantedOnceAndAUsedKeyRefused()
    {
        MainUiControl ui = ShopTests.Lobby();
        // The server knows one key, which this test hands out.
        lock (GameServer.Server.Sync)
        {
            GameServer.Server.CdKeys["FPSGIFT"] = "[[2,1,100]]";
        }
        Prefab("common/CdKeyBoard").Find("CurUi").gameObject.AddComponent<cdKeyManager>();
        ui.GoCdKey();
        Engine.Run(0.1f);
        cdKeyManager board = UnityEngine.Object.FindObjectOfType<cdKeyManager>();
        Transform panel = board.transform.Find("PanelBg/shopSuccess");
        // The key is written straight into the input field's Text child.
        panel.Find("InputField/Text").GetComponent<Text>().text = "FPSGIFT";
        int diamonds = Diamonds;
        board.UseCdKey();
        Assert.True(Play.Until(() => panel.Find("successText").gameObject.activeSelf));
        // The key's single goods entry adds 100 diamonds and is later found on the server player
        // as [2, 1, 100].
        Assert.Equal(diamonds + 100, Diamonds);
        // The server's records are read under its Sync lock, like every other server access in
        // this test.
        Assert.True(Play.Until(() => { lock (GameServer.Server.Sync) { return GameServer.Server.UsedCdKeys.Contains("FPSGIFT"); } }));
        lock (GameServer.Server.Sync)
        {
            Assert.Equal(new[] { 2, 1, 100 }, GameServer.Server.Players[SaveManager.Instance.GetUID()].Goods[0]);
        }

        // Reusing the key on this device shows the error without any wait.
        board.UseCdKey();
        Assert.True(panel.Find("errorText").gameObject.activeSelf);
        // The same key on a device that has not used it: the server refuses it.
        PlayerPrefs.DeleteKey("CdKeyFPSGIFT");
        // With the device record deleted the request reaches the server, whose refusal text
        // appears, and diamonds stay at +100.
        board.UseCdKey();
        Assert.True(Play.Until(() => TextAt(panel, "errorText") == "兌換碼無效"));
        Assert.Equal(diamonds + 100, Diamonds);
        Assert.Empty(Engine.Errors);
    }
}
