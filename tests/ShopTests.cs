// The shop, purchases, ads and gift boards, opened from the lobby.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using EN_KindType = BuyManager.EN_KindType;

public class ShopTests
{
    // From the start to the lobby, with MainCanvas and its buttons as the scene holds them.
    internal static MainUiControl Lobby(string restartOn = null)
    {
        // With a folder, Play.Restart reloads the engine on the saved data of an earlier
        // Play.Fresh instead of starting empty. That is how a test checks what survives a restart.
        if (restartOn == null)
        {
            Play.Fresh();
        }
        else
        {
            Play.Restart(restartOn);
        }
        Play.Load("TitleScene");
        Program.Click("TitleScene");
        Assert.True(Play.Until(() => Application.loadedLevelName == "MenuScene", 30f));
        Engine.Run(0.5f);
        GameObject canvas = GameObject.Find("MainCanvas");
        // The canvas stays off while components are added, so MainUiControl's Awake and OnEnable
        // wait for the m_sprite array set below.
        canvas.SetActive(false);
        canvas.AddComponent<AnimationPosition>();
        MainUiControl ui = canvas.AddComponent<MainUiControl>();
        Sprite[] sprites = new Sprite[6];
        // Unlike LobbyTests.Lobby, the sprites are left unnamed, and no test in this class reads
        // them.
        for (int i = 0; i < 6; i++)
        {
            sprites[i] = new Sprite();
        }
        typeof(MainUiControl).GetField("m_sprite", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ui, sprites);
        for (int i = 1; i <= 7; i++)
        {
            canvas.transform.Find("PanelBtm/Imagefuc" + i).gameObject.AddComponent<MainFunc>();
        }
        // The prefab names for the store, honour shop and activity center are set before the
        // canvas is turned back on.
        MainSceneControl.Instance.ShopPrefab = "ShopCanvas";
        MainSceneControl.Instance.HonorShopPrefab = "HonorShopCanvas";
        MainSceneControl.Instance.ActivityPrefab = "ActivityCanvas";
        canvas.SetActive(true);
        Engine.Run(0.5f);
        return ui;
    }

    /// <summary>
    /// Gold and Diamonds are read through PlayerDataManager on each access, so a test compares a
    /// saved before-value with the current one.
    /// </summary>
    internal static int Gold { get { return PlayerDataManager.GetInstance().GoldMoney; } }
    internal static int Diamonds { get { return PlayerDataManager.GetInstance().Diamonds; } }

    // A click as the player makes it: nothing happens on a hidden or disabled button.
    internal static void Click(Transform t, string path = null)
    {
        // The path is relative to t; without a path, the Button on t itself is clicked. The engine
        // then runs 0.1 seconds so the click's results show.
        Button b = (path == null ? t : t.Find(path)).GetComponent<Button>();
        b.OnPointerClick(new PointerEventData(EventSystem.current));
        Engine.Run(0.1f);
    }

    // A board prefab holding its script on the object the script's paths start from.
    private static T Board<T>(string prefab, string holder = null) where T : Component
    {
        // The script is added to the prefab asset, so every board later created from it has it.
        // holder names the child it goes on.
        Transform t = Resources.Load<GameObject>(prefab).transform;
        return (holder == null ? t : t.Find(holder)).gameObject.AddComponent<T>();
    }

    // The store prefab with its scripts where the scene holds them.
    private static void StorePrefab()
    {
        // UIShop goes on the root, ShopManager on shopUi and DragEvent on its button bar. Tests
        // learn which page is shown through DragEvent.GetCurrentContent.
        Transform store = Resources.Load<GameObject>("PreLoadUI/ShopCanvas").transform;
        store.gameObject.AddComponent<UIShop>();
        store.Find("shopUi").gameObject.AddComponent<ShopManager>();
        store.Find("shopUi/shopButtons").gameObject.AddComponent<DragEvent>();
    }

    // The lobby's shop button.
    private static void OpenStore()
    {
        StorePrefab();
        // Imagefuc6 is the lobby's shop button. MainFunc.m_shopMenu then holds the store.
        Program.Click("MainCanvas/PanelBtm/Imagefuc6");
        Engine.Run(0.2f);
    }

    private static Transform Page(int type)
    {
        // Pages are named scoll plus their number. The tests use 1 for diamond packs, 2 for gold,
        // 3 for the activity's gun, 4 for the gold draw and 5 for the cheap pack.
        return MainFunc.m_shopMenu.transform.Find("shopUi/allScoll/scoll" + type);
    }

    // The card of the named goods on the store's page.
    private static Transform StoreCard(int type, string name)
    {
        Transform content = Page(type).Find("content");
        // The card is found by its NameText. A name not on the page gives index -1, and GetChild
        // then fails.
        return content.GetChild(Array.IndexOf(Names(content), name));
    }

    [Fact]
    public void StoreSpendsTheGoldOrDiamondsAndGrantsTheGoodsOrOffersTheDiamondShop()
    {
        MainUiControl ui = Lobby();
        Board<DiamondGiftBoard>("common/DiamondGiftBoard", "CurUi");
        OpenStore();
        Assert.True(MainFunc.m_shopMenu.activeInHierarchy);
        // Page 2 lists exactly these three cards, in this order.
        Assert.Equal(new[] { "Gold Pouch", "Gold Bag", "Gold Chest" }, Names(Page(2).Find("content")));
        Transform bag = StoreCard(2, "Gold Bag");
        int gold = Gold;
        // Two Gold Bags add 12000 gold, 6000 each, and take diamonds from the fresh save's 100
        // down to 0.
        Click(bag, "BuyButton");
        Click(bag, "BuyButton");
        Assert.Equal(gold + 12000, Gold);
        Assert.Equal(0, Diamonds);
        Assert.Null(UnityEngine.Object.FindObjectOfType<DiamondGiftBoard>());

        // With no diamonds left, a third click grants nothing and opens DiamondGiftBoard, whose
        // script was put on its CurUi child above.
        Click(bag, "BuyButton");
        Assert.Equal(gold + 12000, Gold);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<DiamondGiftBoard>());

        int parts = ItemManager.instance.getItemNumById(301);
        // Gold Draw is paid in gold. The gain drops from 12000 to 11000, so it costs 1000, and the
        // count of item 301 rises by one.
        Click(StoreCard(4, "Gold Draw"), "BuyButton");
        Assert.Equal(gold + 11000, Gold);
        Assert.Equal(parts + 1, ItemManager.instance.getItemNumById(301));

        // An activity's shop button opens the store on the page of its gun.
        Resources.Load<GameObject>("PreLoadUI/ActivityCanvas").transform.Find("ModeTwo").gameObject.AddComponent<ActModeTwo>();
        // ActModeTwo sits on the prefab's ModeTwo child, so the activity center's clone has it
        // when opened here.
        ui.OpenActCenter();
        Engine.Run(0.1f);
        Click(UnityEngine.Object.FindObjectOfType<ActModeTwo>().transform, "GotoButton");
        // The check passes only if DragEvent now shows page 3's content.
        Assert.Same(Page(3).Find("content"), UnityEngine.Object.FindObjectOfType<DragEvent>().GetCurrentContent());
        Assert.Empty(Engine.Errors);
    }

    // The cheap-pack button opens the store on its page; the shop button later reaches every page.
    [Fact]
    public void TheShopButtonAfterTheCheapPackButtonReachesEveryPage()
    {
        Lobby();
        StorePrefab();
        // The cheap-pack button opens the store on page 5. Back closes it, the shop button opens
        // it again, and a Gold Pouch bought on page 2 then adds 1000 gold.
        Program.Click("MainCanvas/PanelPresent/CheapButton");
        Engine.Run(0.2f);
        Assert.Same(Page(5).Find("content"), UnityEngine.Object.FindObjectOfType<DragEvent>().GetCurrentContent());
        Program.Click("BackBtnImage");
        Engine.Run(0.1f);
        Program.Click("MainCanvas/PanelBtm/Imagefuc6");
        Engine.Run(0.2f);
        int gold = Gold;
        Click(StoreCard(2, "Gold Pouch"), "BuyButton");
        Assert.Equal(gold + 1000, Gold);
        Assert.Empty(Engine.Errors);
    }

    // The lobby's honour button: the server chain, then the honour shop with the bought counts.
    private static void OpenHonorShop()
    {
        // This button's MainFunc is driven by pointer up, so the click is sent as OnPointerUp. The
        // honour shop appears only after the server chain, hence Play.Until.
        MainFunc button = GameObject.Find("MainCanvas/PanelBtm/Imagefuc7").GetComponent<MainFunc>();
        button.OnPointerUp(new PointerEventData(EventSystem.current));
        Assert.True(Play.Until(() => MainFunc.HonorShop != null && MainFunc.HonorShop.activeSelf));
    }

    [Fact]
    public void HonorShopBuysWithHonorAndKeepsTheBoughtCount()
    {
        // Fresh supplies the folder, and Lobby(dir) restarts on it, so the later Lobby(dir)
        // returns to the same saved data.
        string dir = Play.Fresh();
        Lobby(dir);
        // ModeGroup[1] is passed to 24 and saved with SaveModeData so it still holds after the
        // restart.
        SaveManager.Instance.ModeGroup[1].PassLevel(24, 3);
        SaveManager.Instance.SaveModeData(1);
        PlayerPrefs.SetString("PlayerNetName", "p4");
        // The player starts with 300 honour. The purchase below ends at 200, so the rockets cost
        // 100 honour and add 5 of item 401.
        CurrencyManager.Instance.SetHonor(300, 48);
        Resources.Load<GameObject>("PreLoadUI/HonorShopCanvas").transform.Find("UIHonorShop").gameObject.AddComponent<UIHonorShop>();
        OpenHonorShop();
        HonorGoods rockets = HonorShopManager.Instance.GetDataByGoodsID((EN_KindType)111);
        Assert.Equal(0u, rockets.CurBuyNumber);
        Transform list = MainFunc.HonorShop.transform.Find("UIHonorShop/content");
        Assert.Equal(new[] { "Honor Rockets", "Honor SVD" }, Names(list));

        // The card opens its offer board, whose buy button is wired in the editor.
        int rocketItems = ItemManager.instance.getItemNumById(401);
        Click(list.GetChild(0));
        UnityEngine.Object.FindObjectOfType<PresentModel>().ShopBuy();
        Assert.True(Play.Until(() => rockets.CurBuyNumber == 1));
        Assert.Equal(200f, (float)CurrencyManager.Instance.Honor);
        Assert.Equal(rocketItems + 5, ItemManager.instance.getItemNumById(401));
        // PlayerPrefs.Save writes the data before Lobby(dir) restarts the engine on that folder.
        PlayerPrefs.Save();

        Lobby(dir);
        OpenHonorShop();
        // After the restart the bought count is still 1.
        Assert.Equal(1u, HonorShopManager.Instance.GetDataByGoodsID((EN_KindType)111).CurBuyNumber);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RealMoneyIsGrantedOnlyForAPaidResultAndOnce()
    {
        Lobby();
        OpenStore();
        int diamonds = Diamonds;
        // Pressing buy alone grants nothing and records no money spent; only the payment result
        // does.
        Click(StoreCard(1, "60 Diamonds"), "BuyButton");
        Engine.Run(0.1f);
        Assert.Equal(diamonds, Diamonds);
        Assert.Equal(0f, SaveManager.Instance.LoadCostMoney());

        // The same payment result comes twice, yet the 60 diamonds and the 6 spent are recorded
        // once.
        AdPayCallback.Instance.handleResult("1,0,1");
        AdPayCallback.Instance.handleResult("1,0,1");
        Assert.Equal(diamonds + 60, Diamonds);
        Assert.Equal(6f, SaveManager.Instance.LoadCostMoney());
        Assert.Empty(Engine.Errors);
    }

    // Packs offered while the versus result board is up (the SDK shows a show-type-1 offer): one
    // is granted on the payment, one the server confirms on its answer, each once.
    [Fact]
    public void APackPaidOnTheVersusBoardIsGrantedOnce()
    {
        // Starts from an async versus battle. The server gets a player with UID 7, and the save is
        // given that UID so requests made from the board find it.
        BattleFlowTests.Battle(EN_MODETYPE.E_PvpAsyn);
        lock (GameServer.Server.Sync)
        {
            GameServer.Server.Players[7] = new GameServer.Server.Player { Uid = 7 };
        }
        PlayerPrefs.SetInt("UID", 7);
        // The event shows the versus success board, and the offers below are shown while it is up.
        vp_GlobalEvent.Send(EventName.POPSUCESSBOARD);
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<SucessBoardPvpManager>() != null));
        int diamonds = Diamonds;
        // The 130-diamond pack is granted on the payment itself, within the half-second run.
        PushManager.Instance.ShowPoint(EN_KindType.e_BigDiamond, DataReportManager.EN_ITEMSOURCE.ITEM_PVPAYSN_SUCCESS_PUSH, false);
        AdPayCallback.Instance.handleResult("1,0,1");
        Engine.Run(0.5f);
        Assert.Equal(diamonds + 130, Diamonds);

        // The 2600-diamond pack is not granted at payment, though the spent totals move to 198 and
        // 210 at once. The diamonds arrive only after the server answers, and the extra half
        // second checks there is no second grant.
        PushManager.Instance.ShowPoint(EN_KindType.e_ColossalDiamond, DataReportManager.EN_ITEMSOURCE.ITEM_PVPAYSN_SUCCESS_PUSH, false);
        AdPayCallback.Instance.handleResult("1,0,1");
        Assert.Equal(diamonds + 130, Diamonds);
        Assert.Equal(198f, SaveManager.Instance.LoadHonorCostMoney());
        Assert.Equal(210f, SaveManager.Instance.LoadCostMoney());
        Assert.True(Play.Until(() => Diamonds == diamonds + 130 + 2600));
        Engine.Run(0.5f);
        Assert.Equal(diamonds + 130 + 2600, Diamonds);
        Assert.Empty(Engine.Errors);
    }

    // The same pack paid at a lobby offer is kept as an order and granted once the honour shop
    // syncs it.
    [Fact]
    public void APackPaidAtALobbyOfferIsGrantedOnceOnEnteringTheHonorShop()
    {
        // Level 24 is passed and a name is set so the honour shop can open, and UIHonorShop is
        // added to its prefab.
        Lobby();
        SaveManager.Instance.ModeGroup[1].PassLevel(24, 3);
        PlayerPrefs.SetString("PlayerNetName", "p5");
        Resources.Load<GameObject>("PreLoadUI/HonorShopCanvas").transform.Find("UIHonorShop").gameObject.AddComponent<UIHonorShop>();
        int diamonds = Diamonds;
        // A pack paid at the lobby offer adds no diamonds yet and leaves an order kept in the
        // save.
        PushManager.Instance.ShowPoint(EN_KindType.e_ColossalDiamond, DataReportManager.EN_ITEMSOURCE.ITEM_enterPush, false);
        AdPayCallback.Instance.handleResult("1,0,1");
        Engine.Run(0.5f);
        Assert.Equal(diamonds, Diamonds);
        Assert.NotNull(SaveManager.Instance.GetUnUploadOrder());

        // Entering the honour shop grants the 2600 diamonds and clears the order. Going back and
        // entering again grants nothing more.
        OpenHonorShop();
        Assert.Equal(diamonds + 2600, Diamonds);
        Assert.Null(SaveManager.Instance.GetUnUploadOrder());
        Program.Click("BackBtnImage");
        OpenHonorShop();
        Assert.Equal(diamonds + 2600, Diamonds);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RewardVideoGivesItsRewardOnlyWhenWatched()
    {
        Lobby();
        Board<GoldGiftBoard>("common/GoldGiftBoard", "CurUi");
        // The gold gift board sets the ad's icon name. The first video runs unwatched and adds no
        // gold.
        PopUiManager.GetInstance().ShowGoldGift();
        Engine.Run(0.1f);
        Assert.Equal("gold_icon", Adunion4Unity.Instance.curIconName);
        int gold = Gold;
        Adunion4Unity.Instance.ShowVideoAd(Adunion4Unity.Instance.curIconPosition);
        Engine.Run(0.1f);
        Assert.Equal(gold, Gold);

        // With the next video marked as watched, the same call adds 5000 gold.
        Adunion.NativeSdk.NextVideoWatched = true;
        Adunion4Unity.Instance.ShowVideoAd(Adunion4Unity.Instance.curIconPosition);
        Engine.Run(0.1f);
        Assert.Equal(gold + 5000, Gold);

        // The lobby's video button gives 50 diamonds, then hides for its cooldown.
        Transform adButton = UnityEngine.Object.FindObjectOfType<MainUiControl>().transform.Find("GoogleADButton");
        int diamonds = Diamonds;
        // The lobby video button opens a confirm board. Confirming an unwatched video gives
        // nothing, while a watched one gives 50 diamonds and hides the button.
        Click(adButton);
        Click(GameObject.Find("CustomConfirmBoard(Clone)").transform, "CurUi/PanelBg/shopSuccess/Comfrim");
        Assert.Equal(diamonds, Diamonds);
        Adunion.NativeSdk.NextVideoWatched = true;
        Click(adButton);
        Click(GameObject.Find("CustomConfirmBoard(Clone)").transform, "CurUi/PanelBg/shopSuccess/Comfrim");
        Engine.Run(0.1f);
        Assert.Equal(diamonds + 50, Diamonds);
        Assert.False(adButton.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GiftBoardsListTheirGoodsPausePlayAndTheFirstBoardGivesItsGiftOnceAfterPaying()
    {
        Lobby();
        StorePrefab();
        Board<DiamondGiftBoard>("common/DiamondGiftBoard", "CurUi");
        // The diamond gift board stops time with timeScale 0 and lists three packs. Closing it
        // destroys the board and sets timeScale back to 1.
        PopUiManager.GetInstance().ShowDiamondGift();
        Engine.Run(0.1f);
        Assert.Equal(0f, Time.timeScale);
        DiamondGiftBoard board = UnityEngine.Object.FindObjectOfType<DiamondGiftBoard>();
        Transform content = board.transform.Find("GiftPanel/Background/ScrollBack/content");
        Assert.Equal(new[] { "60 Diamonds", "130 Diamonds", "350 Diamonds" }, Names(content));
        Click(board.transform, "GiftPanel/CloseButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(UnityEngine.Object.FindObjectOfType<DiamondGiftBoard>());

        // FirstBoard's script goes on the prefab root, with no holder child.
        Board<FirstBoard>("common/FirstBoard");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FirstBoard);
        Engine.Run(0.1f);
        int diamonds = Diamonds;
        // Before any payment, its sure button gives no diamonds, closes the board and opens the
        // store on page 1.
        Click(UnityEngine.Object.FindObjectOfType<FirstBoard>().transform, "CurUi/PanelBg/shopSuccess/shopSure");
        Assert.Equal(diamonds, Diamonds);
        Assert.Null(UnityEngine.Object.FindObjectOfType<FirstBoard>());
        Assert.True(MainFunc.m_shopMenu.activeInHierarchy);
        Assert.Same(Page(1).Find("content"), UnityEngine.Object.FindObjectOfType<DragEvent>().GetCurrentContent());

        // After paying for 60 diamonds, the board is shown and confirmed twice. Only the first
        // confirm gives its 2000 diamonds, so the total rises by 60 + 2000.
        Click(StoreCard(1, "60 Diamonds"), "BuyButton");
        AdPayCallback.Instance.handleResult("1,0,1");
        for (int i = 0; i < 2; i++)
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FirstBoard);
            Engine.Run(0.1f);
            Click(UnityEngine.Object.FindObjectOfType<FirstBoard>().transform, "CurUi/PanelBg/shopSuccess/shopSure");
        }
        Assert.Equal(diamonds + 60 + 2000, Diamonds);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PopUpsAreCreatedByName()
    {
        Lobby();
        // ShowPopUI builds this board with no prefab setup in the test. It shows GiftBoard titled
        // Medal Box with two grid entries and stops time.
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_XunZhang);
        PresentModel offer = UnityEngine.Object.FindObjectOfType<PresentModel>();
        Transform gift = offer.transform.Find("CurUi/GiftBoard");
        Assert.True(gift.gameObject.activeSelf);
        Assert.Equal("Medal Box", gift.Find("TitleText").GetComponent<Text>().text);
        Assert.Equal(2, gift.Find("Grid").childCount);
        Assert.Equal(0f, Time.timeScale);
        Click(gift, "CloseButton");
        Assert.Null(UnityEngine.Object.FindObjectOfType<PresentModel>());
        Assert.Equal(1f, Time.timeScale);

        // ShowNetError opens DialogBoard with the code in its text.
        PopUiManager.GetInstance().ShowNetError(-2);
        Text dialog = GameObject.Find("DialogBoard(Clone)").transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>();
        Assert.Contains("-2", dialog.text);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Reads each child's NameText in child order, and a child without one throws.
    /// </summary>
    private static string[] Names(Transform grid)
    {
        List<string> names = new List<string>();
        foreach (Transform t in grid)
        {
            names.Add(t.Find("NameText").GetComponent<Text>().text);
        }
        return names.ToArray();
    }
}
