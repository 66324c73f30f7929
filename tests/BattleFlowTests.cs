// Pause, in-battle buys, revives, result boards, golden stages and the adventure
// win with its stars and counters.
// The pop-ups and boards are prefabs: each test builds the scripts on the objects the prefab
// would hold them on, and the battle's end is driven through the events GameModeManager hears.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleFlowTests
{
    // The start with the sound hub on the prefab the title instantiates (_prefabs sets up more of
    // the game's prefabs while the title is built) and the shooter on the battle's camera.
    private static string Start(Action _prefabs = null)
    {
        // Play.Fresh gives back the save directory. Start hands it on so that the pause test can
        // later call Play.Restart(dir) on the same data and check what the run stored.
        string dir = Play.Fresh();
        // The hook runs for every scene loaded from here on: the title, the lobby, the loading
        // scene and the battle. Each one is built by SceneTable.Build.
        Engine.SceneLoaded = scene =>
        {
            if (scene == "TitleScene")
            {
                // The sound hub is set up once, on the prefab itself, so every copy the title
                // makes carries the audio source and the music manager.
                GameObject hub = Resources.Load<GameObject>("actor/common/AudioMgr");
                hub.AddComponent<AudioSource>();
                hub.AddComponent<AudioMusicManager>();
                // Callers set up more prefabs here, while the title is built and before any battle
                // makes instances of them. Fight uses it for the enemy models and the gun effect.
                _prefabs?.Invoke();
            }
            SceneTable.Build(scene);
            // Only scenes whose names begin with PlayScene_ get a Shoot on their Main Camera. The
            // lobby and the loading scene are built without one.
            if (scene.StartsWith("PlayScene_"))
            {
                GameObject.Find("Main Camera").AddComponent<Shoot>();
            }
        };
        Play.Load("TitleScene");
        // Clicking through the title is what leads on to the lobby. Battle waits for that.
        Program.Click("TitleScene");
        return dir;
    }

    // From the lobby through the loading scene into level 1 of the mode, its scene built as the
    // start builds it.
    internal static string Battle(EN_MODETYPE mode, Action _prefabs = null)
    {
        string dir = Start(_prefabs);
        // Until gives false if MenuScene isn't loaded within the limit, so the assertion fails
        // there and not at a later step.
        Assert.True(Play.Until(() => Application.loadedLevelName == "MenuScene", 30f));
        // The level number and the mode are set before the loading scene starts. The wait below
        // reads m_nextScene, so one helper serves adventure, versus and endless.
        GlobalLevelData.Instance.levelNum = 1;
        GlobalLevelData.Instance.SetModeType(mode);
        Application.LoadLevel("loading");
        Assert.True(Play.Until(() => Application.loadedLevelName == GlobalLevelData.Instance.m_nextScene, 30f));
        // Half a second of play lets the battle scene finish starting before a test reaches into
        // it.
        Engine.Run(0.5f);
        return dir;
    }

    /// <summary>
    /// This gives a child of the loaded prefab. The tests add scripts to that child, and each
    /// instance made later holds them.
    /// </summary>
    private static Transform Prefab(string path, string child)
    {
        return Resources.Load<GameObject>(path).transform.Find(child);
    }

    private static string TextOf(Transform t, string path)
    {
        return t.Find(path).GetComponent<Text>().text;
    }

    private static void Click(Transform t, string path)
    {
        // This invokes onClick directly. It skips Button.OnPointerClick, so the left-button,
        // active and interactable checks don't apply.
        t.Find(path).GetComponent<Button>().onClick.Invoke();
    }

    private static bool IsOpen(string clone)
    {
        // A match is by exact name over all objects found. Instances carry the "(Clone)" suffix,
        // as in "DiamondGiftBoard(Clone)".
        return Array.Exists(UnityEngine.Object.FindObjectsOfType<GameObject>(), g => g.name == clone);
    }

    private static PlayerDataManager Player
    {
        get { return PlayerDataManager.GetInstance(); }
    }

    [Fact]
    public void PauseStopsTimeShowsTheObjectivesAndResumesAndItsSliderStoresTheSensitivity()
    {
        string dir = Battle(EN_MODETYPE.E_Adventure);
        Transform ui = Prefab("common/DroneBoard", "CurUi");
        // The board script goes on CurUi, and the mission and slider managers go on its children.
        // Each PauseClick then builds a board that holds all three.
        ui.gameObject.AddComponent<DroneBoard>();
        ui.Find("PanelBg/mission").gameObject.AddComponent<PauseMissionManager>();
        ui.Find("PanelBg/slider").gameObject.AddComponent<PauseSliderManager>();
        // Level 1: kill all, three headshots, a combo of five.
        GameStatistics.SetKillAllEnemy();
        // The best combo is 2, short of the five the objective needs. So award_3 must show the
        // fail image while award_1, kill all, shows success.
        GameStatistics.setMaxCommboCount(2);

        // Sensitivity 37 of 100; the pause button opens one pop-up however often it is pressed.
        Player.P_playerinfo.m_TouchSen = 37;
        BattleUIManager.Instance.PauseClick();
        BattleUIManager.Instance.PauseClick();
        // A frame passes before the count, so both presses have been handled and exactly one board
        // is expected.
        Engine.Frame();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DroneBoard>());
        Assert.Equal(0f, Time.timeScale);
        float time = Time.time;
        // With timeScale at 0, a second of frames must leave Time.time where it was.
        Engine.Run(1f);
        Assert.Equal(time, Time.time);
        Transform board = UnityEngine.Object.FindObjectOfType<DroneBoard>().transform;
        Transform mission = board.Find("PanelBg/mission");
        Assert.Equal("Plain Grassland 1", TextOf(board, "PanelBg/title"));
        Assert.Equal("消灭所有敌人", TextOf(mission, "award_1/awardText"));
        Assert.Equal("m_sucessImage", mission.Find("award_1").GetComponent<Image>().sprite.name);
        Assert.Equal("m_failImage", mission.Find("award_3").GetComponent<Image>().sprite.name);

        // 37 shows as 0.37; each press moves it by one.
        Slider slider = board.Find("PanelBg/slider").GetComponent<Slider>();
        // The third argument is the precision: the slider must read 0.37 to four decimal places.
        Assert.Equal(0.37f, slider.value, 4);
        PauseSliderManager sliderManager = slider.GetComponent<PauseSliderManager>();
        sliderManager.AddButtonPress();
        sliderManager.AddButtonPress();
        sliderManager.AddButtonPress();
        // Three presses move the stored sensitivity from 37 to 40.
        Assert.Equal(40, (int)Player.P_playerinfo.m_TouchSen);
        // The camera root's move speed follows the new sensitivity at once and reads 40 to three
        // decimals.
        Assert.Equal(40f, GameObject.Find("CameraRoot").GetComponent<CameraRootController>().CameraMoveSpeed, 3);

        // RemoveSelf gives back normal time at once. The board only disappears after the next
        // frame, which is why Engine.Frame comes before the null check.
        board.GetComponent<DroneBoard>().RemoveSelf();
        Assert.Equal(1f, Time.timeScale);
        Engine.Frame();
        Assert.Null(UnityEngine.Object.FindObjectOfType<DroneBoard>());
        Assert.False(GlobalData.m_showDroneBoard);
        Assert.Empty(Engine.Errors);

        // Restarting on the same directory and loading the title again shows that 40 was written
        // to the save and not only kept in memory.
        Play.Restart(dir);
        Play.Load("TitleScene");
        Assert.Equal(40, (int)Player.P_playerinfo.m_TouchSen);
    }

    [Fact]
    public void ItemsAreBoughtInBattleWithDiamondsAndTooFewOpenTheDiamondOffer()
    {
        Battle(EN_MODETYPE.E_Adventure);
        Prefab("common/ItemBuyBoard", "CurUi").gameObject.AddComponent<BuyItemNotice>();
        Prefab("common/AvatarBombBuyBoard", "CurUi").gameObject.AddComponent<BuyItemTips>();
        // The grenade count (item 402) is read before the buy, so the check after it can be
        // relative.
        int grenades = ItemManager.instance.getItemNumById(402);
        // A fresh save starts with 100 diamonds. The later sums rest on this: 100 - 20 = 80, then
        // 80 - 30 = 50, then 50 - 30 = 20.
        Assert.Equal(100, (int)Player.Diamonds);

        // Grenades: item_shop row 2, three for 20 diamonds; the board pauses while open.
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ItemBuyBoard);
        // A frame lets the pop-up be made. The event that follows tells the open board which item
        // it sells.
        Engine.Frame();
        vp_GlobalEvent<GameDefine.itemIDs>.Send(EventName.ITEM_BUY_BOARD, GameDefine.itemIDs.E_Grenades);
        Transform notice = UnityEngine.Object.FindObjectOfType<BuyItemNotice>().transform;
        Assert.Equal("20", TextOf(notice, "PanelBg/shopBoard/content/price/priceText"));
        Assert.Equal(0f, Time.timeScale);
        // Confirming closes the board, gives back normal time, takes 20 diamonds and adds three
        // grenades.
        Click(notice, "PanelBg/shopBoard/content/shopSure");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(80, (int)Player.Diamonds);
        Assert.Equal(grenades + 3, ItemManager.instance.getItemNumById(402));

        // Item 901: two for 30 diamonds.
        bool bought = false;
        // The listener flags the BUYITEMS event, which the confirmed buy must send.
        vp_GlobalEvent.Register(EventName.BUYITEMS, () => bought = true);
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BuyAvatarBombBoard, true);
        Engine.Frame();
        Assert.Equal("30", GameObject.Find("priceText").GetComponent<Text>().text);
        // OnClick is called on the tips script itself, with no button in between.
        UnityEngine.Object.FindObjectOfType<BuyItemTips>().OnClick();
        Assert.True(bought);
        Assert.Equal(50, (int)Player.Diamonds);
        // Item 901 starts at zero on a fresh save, so the two bought are the whole count.
        Assert.Equal(2, ItemManager.instance.getItemNumById(901));

        // Rockets cost 30: with 20 diamonds nothing is bought and the diamond offer opens.
        Player.DiamondsChange(-30);
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ItemBuyBoard);
        Engine.Frame();
        vp_GlobalEvent<GameDefine.itemIDs>.Send(EventName.ITEM_BUY_BOARD, GameDefine.itemIDs.E_RPG);
        // The rocket count (item 401) is read just before the refused buy, so it must stay the
        // same.
        int rockets = ItemManager.instance.getItemNumById(401);
        Click(UnityEngine.Object.FindObjectOfType<BuyItemNotice>().transform, "PanelBg/shopBoard/content/shopSure");
        Assert.Equal(20, (int)Player.Diamonds);
        Assert.Equal(rockets, ItemManager.instance.getItemNumById(401));
        Assert.True(IsOpen("DiamondGiftBoard(Clone)"));
        // The buy board is gone once the diamond offer has opened.
        Assert.Null(UnityEngine.Object.FindObjectOfType<BuyItemNotice>());
        Assert.Empty(Engine.Errors);
    }

    private static PlayerData Die()
    {
        // The player's data comes from the GETPLAYERDATA return event, not from a scene search.
        PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        // A damage of 1e7 is far above any HP here, so one hit always kills.
        player.GetComponent<DamageHandler>().Damage(new DamageInfo(null, DamageInfo.DamageType.EnemyExplosion, null, 1e7f));
        // The frame lets the death be handled, so the revive board is open when Die returns.
        Engine.Frame();
        return player;
    }

    [Fact]
    public void APaidReviveRestoresThePlayerAndDecliningShowsTheDefeat()
    {
        Battle(EN_MODETYPE.E_Adventure);
        Prefab("common/ReBornPresent", "CurUi").gameObject.AddComponent<ReBornManager>();
        // 100 + 150 gives 250 diamonds. The paid revive leaves 50, so it costs 200 and comes with
        // two medkits (item 403).
        Player.DiamondsChange(150);
        int medkits = ItemManager.instance.getItemNumById(403);

        PlayerData player = Die();
        Assert.Equal(0, (int)player.Hero_CurHP);
        Assert.Equal(0f, Time.timeScale);
        Transform revive = UnityEngine.Object.FindObjectOfType<ReBornManager>().transform;
        Click(revive, "PanelBg/ImageBg/ButtonReborn");
        // Reviving restores the player to the full HP of the hero data.
        Assert.Equal((int)player.HeroData1.hero_total_HP, (int)player.Hero_CurHP);
        Assert.False(Player.m_IsGameOver);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(50, (int)Player.Diamonds);
        Assert.Equal(medkits + 2, ItemManager.instance.getItemNumById(403));
        Assert.Equal(1, GameStatistics.PlayerRebornCount);
        // The revived player walks on toward the stage's point.
        Transform root = player.PlayerRoot.transform;
        Vector3 at = root.position;
        Engine.Run(0.2f);
        // In 0.2 s the player must come more than 0.5 units closer to m_TargetPos. Just standing
        // still fails this.
        Assert.True(Vector3.Distance(at, player.m_TargetPos) - Vector3.Distance(root.position, player.m_TargetPos) > 0.5f);

        // Too few diamonds now: the offer opens and the clock stops until the buy ends.
        Die();
        // The board is found again for the second death, and the revive is tried with only 50
        // diamonds.
        revive = UnityEngine.Object.FindObjectOfType<ReBornManager>().transform;
        Click(revive, "PanelBg/ImageBg/ButtonReborn");
        Assert.True(IsOpen("DiamondGiftBoard(Clone)"));
        Engine.Run(3f);
        Assert.Equal("0 0 : 0 15秒", TextOf(revive, "PanelBg/ImageBg/rebornClock/clockTime"));
        // NOT_BUY closes the offer with nothing bought. ButtonEnd then declines the revive.
        vp_GlobalEvent.Send(EventName.NOT_BUY);
        Click(revive, "PanelBg/ImageBg/ButtonEnd");
        Engine.Frame();
        // After a frame the board has been removed. The game is over, one failure is stored and
        // time stays stopped.
        Assert.Null(UnityEngine.Object.FindObjectOfType<ReBornManager>());
        Assert.True(Player.m_IsGameOver);
        Assert.Equal(1, SaveManager.loadFailNum());
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheVersusReviveRunningOutOfTimeShowsTheDefeat()
    {
        Battle(EN_MODETYPE.E_PvpAsyn);
        Prefab("common/UIPVPReborn", "CurUi").gameObject.AddComponent<UIPVPReborn>();
        Die();
        Transform revive = UnityEngine.Object.FindObjectOfType<UIPVPReborn>().transform;
        // After 5.5 s, with no button pressed, the countdown text reads the value checked here.
        Engine.Run(5.5f);
        Assert.Equal("0 0 : 0 4秒", TextOf(revive, "PanelBg/ImageBg/rebornClock/clockTime"));
        // After 10.5 s in all, the countdown has run out and the versus battle ends as a failure
        // by itself.
        Engine.Run(5f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<UIPVPReborn>());
        Assert.Equal(1, SaveManager.loadFailNum());
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheEndlessBoardShowsTheRunWithTheVipBonusRecordsTheWaveAndBestScoreAndExitsToTheLobby()
    {
        Fight(EN_MODETYPE.E_Infinite);
        // Two kills and their headshots count once in the lifetime and daily totals.
        int shots = ShootHeads(() => GameStatistics.GetKillEnemyCount() >= 2);
        // The endless result board is in the battle scene's UI, not a prefab. It is hidden so that
        // its activation by the end can be seen.
        Transform board = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess/resultSucessImage2");
        board.gameObject.SetActive(false);
        board.gameObject.AddComponent<SucessBoardManager2>();
        // ok is made non-interactable first, so the check at 2 s shows that the board itself
        // enables it.
        board.Find("ok").GetComponent<Button>().interactable = false;
        int gold = Player.GoldMoney;
        DropItemDataManger.Instance.AddDropRealItemNumByType(DropItemDataManger.GOLD_ID, 250);
        // Drops from the kills can add to the 250 gold, so the coin label is checked against this
        // total.
        int coins = DropItemDataManger.Instance.GetDropRealItemNumByType(DropItemDataManger.GOLD_ID);
        DropItemDataManger.Instance.AddDropRealItemNumByType(DropItemDataManger.DIAMOND_ID, 3);
        DropItemDataManger.Instance.AddDropRealItemNumByType(402, 2);
        vp_GlobalEvent<int>.Send(EventName.SETSCORE, 1200);
        // The wave count set here ends up in the mode's unlock level, checked after the buttons
        // open.
        GlobalLevelData.Instance.SetScrollLevelCount(4);
        // With VIP bought, the board shows the +20% gold and +100% diamond labels.
        VipManage.GetInstance().SetIsBuyVip(true);

        vp_GlobalEvent.Send(EventName.ENDLESS_BOARD);
        // A tenth of a second after ENDLESS_BOARD the board must be active and filled.
        Engine.Run(0.1f);
        Assert.True(board.gameObject.activeSelf);
        Assert.Equal("1200", TextOf(board, "endCounts/allCount"));
        // The board's headshot label reads zero, while the lifetime and daily totals checked below
        // hold the hits.
        Assert.Equal("爆头数：0", TextOf(board, "endCounts/headCount"));
        Assert.Equal(coins.ToString(), TextOf(board, "passImg/goldImg/coin_value"));
        Assert.Equal("3", TextOf(board, "passImg/diamondImg/diamond_value"));
        Assert.Equal("+20%", TextOf(board, "passImg/goldImg/goldPercent/vipValue"));
        Assert.Equal("+100%", TextOf(board, "passImg/diamondImg/dimondPercent/vipValue"));
        // The kills may have dropped more.
        int grenades = DropItemDataManger.Instance.GetDropRealItemNumByType(402);
        bool shown = false;
        // The drop list is searched row by row. Only a row named Grenade that holds the full
        // grenade count passes.
        foreach (Transform drop in board.Find("sucess_ScrollP/sucess_ScrollZ"))
        {
            shown |= TextOf(drop, "name") == "Grenade" && TextOf(drop, "num") == grenades.ToString();
        }
        Assert.True(shown);
        Assert.Equal(gold + 250, (int)Player.GoldMoney);
        // The score of 1200 is stored as the best under the key maxInfinite.
        Assert.Equal(1200, SaveManager.Instance.GetMaxScrollLevelScore("maxInfinite"));
        Assert.Equal(2, (int)Player.P_gameData.m_KillNum);
        Assert.Equal(shots, (int)Player.P_gameData.m_HeadShootNum);
        Assert.Equal(2, SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_killNum));
        Assert.Equal(shots, SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_headShoot));

        // The wave is recorded and the buttons open after 1.5 s.
        Assert.False(board.Find("ok").GetComponent<Button>().interactable);
        // ok is still off before this wait and on after 2 s, which covers the 1.5 s delay.
        Engine.Run(2f);
        Assert.True(board.Find("ok").GetComponent<Button>().interactable);
        Assert.Equal(6, SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Infinite].GetUnlockLevel());

        // Its exit goes back to the lobby.
        board.GetComponent<SucessBoardManager2>().ExitButton();
        Assert.True(Play.Until(() => Application.loadedLevelName == "MenuScene", 10f));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheVersusBoardShowsTheGradeSavesTheHonorAndRepeatsTheLevel()
    {
        Battle(EN_MODETYPE.E_PvpAsyn);
        // POPSUCESSBOARD raises the versus board. Until waits for the script to appear, because
        // the board isn't there at once.
        vp_GlobalEvent.Send(EventName.POPSUCESSBOARD);
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<SucessBoardPvpManager>() != null));
        Transform board = UnityEngine.Object.FindObjectOfType<SucessBoardPvpManager>().transform;
        // Full HP within 60 s: PVP_clearing row 1 (S), worth 30 points; division 1 gives 10 honor.
        Assert.Equal("30", TextOf(board, "endCounts/Integral/IntegralNum"));
        Assert.Equal("10", TextOf(board, "endCounts/honorImg/honor_value"));
        Assert.Equal(10f, SaveManager.Instance.GetHonor());
        // After two seconds the exit button has been made interactable.
        Engine.Run(2f);
        Assert.True(board.Find("exit").GetComponent<Button>().interactable);

        // Its repeat starts the same versus level again.
        board.GetComponent<SucessBoardPvpManager>().repeatButton();
        Engine.Frame();
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.True(Play.Until(() => Application.loadedLevelName == "PlayScene_pvp", 10f));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GoldenStagesGiveOneFreePlayADayAndSellMorePlaysAtARisingPrice()
    {
        Start();
        // Only the lobby is reached here. The golden stage is entered from there.
        Engine.Run(0.2f);
        // The buy board script is put on the golden buy prefab before any copy of it is made.
        Resources.Load<GameObject>("common/GoldenBuyBoard").AddComponent<GoldenBuyBoard>();
        EN_MODETYPE golden = EN_MODETYPE.E_Golden1;
        // The loop stops before 10, so adventure levels 1 to 9 are passed with three stars each
        // before the golden stage is tried.
        for (int level = 1; level < 10; level++)
        {
            SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].PassLevel(level, 3);
        }

        // The free play goes to the battle; its board ends the level and counts the play.
        GoldenStatic.EnterGoledn(golden);
        Assert.True(Play.Until(() => Application.loadedLevelName == "PlayScene_golden1"));
        Engine.Run(0.5f);
        // The 250 gold added here is what the golden board's gold text shows.
        DropItemDataManger.Instance.AddDropRealItemNumByType(DropItemDataManger.GOLD_ID, 250);
        vp_GlobalEvent.Send(EventName.GOLDEN_BOARD);
        Engine.Frame();
        Transform board = UnityEngine.Object.FindObjectOfType<SucessBoardManager3>().transform;
        Assert.Equal("250", TextOf(board, "GoldenSuccessImage/GoldGroup/GoldText"));
        Assert.Equal("2", TextOf(board, "GoldenSuccessImage/DiamondGroup/DiamondText"));
        // Using the free play leaves a stored count of 0 for the mode. Its unlock level goes to 2.
        Assert.Equal(0, SaveManager.Instance.LoadGoldenTimes(golden));
        Assert.Equal(2, SaveManager.Instance.ModeGroup[(int)golden].GetUnlockLevel());

        // Same day: the buy board, 20 diamonds for the first play bought.
        GoldenStatic.EnterGoledn(golden);
        GoldenBuyBoard buy = UnityEngine.Object.FindObjectOfType<GoldenBuyBoard>();
        Assert.Equal("20", TextOf(buy.transform, "Canvas/NeedDiamondText"));
        Click(buy.transform, "Canvas/BuyButton");
        // Buying costs 20: 100 - 20 = 80 diamonds. The count goes to 1, and the board hides as the
        // play begins.
        Assert.Equal(80, (int)Player.Diamonds);
        Assert.Equal(1, SaveManager.Instance.LoadGoldenTimes(golden));
        Assert.False(buy.gameObject.activeSelf);

        // Used again: the second play costs 30; with 20 diamonds the diamond offer opens instead.
        SaveManager.Instance.SaveGoldenTimes(golden, -1);
        Player.DiamondsChange(-60);
        GoldenStatic.EnterGoledn(golden);
        Assert.Equal("30", TextOf(buy.transform, "Canvas/NeedDiamondText"));
        Click(buy.transform, "Canvas/BuyButton");
        // The refused buy leaves diamonds at 20 and the count at 0, and it opens the diamond
        // offer.
        Assert.Equal(20, (int)Player.Diamonds);
        Assert.Equal(0, SaveManager.Instance.LoadGoldenTimes(golden));
        Assert.True(IsOpen("DiamondGiftBoard(Clone)"));

        // The next day the free play is back.
        SaveManager.Instance.SaveGoldenTimesEnterTime(golden, DateTime.Now.AddDays(-1).ToString());
        GoldenStatic.EnterGoledn(golden);
        Assert.Equal(1, SaveManager.Instance.LoadGoldenTimes(golden));
        Assert.True(Play.Until(() => Application.loadedLevelName == "loading"));
        Assert.Empty(Engine.Errors);
    }

    // Adventure level 1 with its enemies' models holding their head's hit box, body point and gun.
    private static void Fight(EN_MODETYPE mode = EN_MODETYPE.E_Adventure)
    {
        Battle(mode, () =>
        {
            // Both enemy models get their scripts, an Animator on Model, a Head hit box on the
            // Enemy layer, and Body and Hand parts.
            foreach (string model in new[] { "1001", "1002" })
            {
                GameObject enemy = Resources.Load<GameObject>("actor/enemy/enemy" + model);
                enemy.AddComponent<EnemyModel>();
                enemy.transform.Find("Model").gameObject.AddComponent<Animator>();
                GameObject head = enemy.transform.Find("Head").gameObject;
                head.layer = Layers.Enemy;
                head.AddComponent<Collider>();
                head.AddComponent<HitPoint>();
                // The body point sits one unit below the model's origin.
                enemy.transform.Find("Body").gameObject.AddComponent<BodyPoint>().transform.localPosition = new Vector3(0, -1, 0);
                enemy.transform.Find("Hand").gameObject.AddComponent<RightHand>();
            }
            // The gun-fire effect gets its shooter, laser and muzzle flash scripts, so enemy fire
            // can be made.
            GameObject gun = Resources.Load<GameObject>("effect/ef_gunfire");
            gun.AddComponent<Shooter>();
            gun.transform.Find("Laser").gameObject.AddComponent<LaserOwer>();
            gun.transform.Find("Muzzle").gameObject.AddComponent<MuzzleFlashOwer>();
        });
    }

    // Shoots the nearest live enemy, placed in front of the gun, until done; returns the hits.
    private static int ShootHeads(Func<bool> done)
    {
        int shots = 0;
        // There are at most 600 tries at 0.1 s each, which caps the wait at 60 s of play even if
        // done never turns true.
        for (int i = 0; i < 600 && !done(); i++)
        {
            // The pick is the first enemy found with HP left and active in the scene.
            EnemyModel enemy = Array.Find(UnityEngine.Object.FindObjectsOfType<EnemyModel>(), e => e.Enemy_CurrentHp > 0 && e.gameObject.activeInHierarchy);
            if (enemy != null)
            {
                // At (0, 0, 20) the sight is on the enemy's head. The body test puts a body hit at
                // y = 1.
                enemy.transform.position = new Vector3(0, 0, 20);
                float hp = enemy.Enemy_CurrentHp;
                BattleUIManager.Instance.Fire();
                // A shot counts only if the enemy's HP went down, so misses and shots during
                // reload are left out.
                shots += enemy.Enemy_CurrentHp < hp ? 1 : 0;
            }
            Engine.Run(0.1f);
        }
        return shots;
    }

    [Fact]
    public void AWonLevelGrantsItsRewardsAndOpensTheNextLevelWithTheStarsOfItsObjectives()
    {
        Fight();
        Transform board = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess/resultSucessImage");
        // The adventure result board is hidden, and the success and next-level scripts are added,
        // before the fight starts.
        board.gameObject.SetActive(false);
        board.gameObject.AddComponent<SucessBoardManager>();
        board.gameObject.AddComponent<StartBattle>();
        int gold = Player.GoldMoney;

        // Each enemy of the level is shot in the head until the last one falls; each hit is counted.
        int shots = ShootHeads(() => board.gameObject.activeSelf);
        Assert.True(board.gameObject.activeSelf);
        Assert.Equal("击杀3", TextOf(board, "endCounts/killCount"));
        Assert.Equal("爆头数：" + shots, TextOf(board, "endCounts/headCount"));
        // The level's 100 coins and the gold picked up; its 50 EXP.
        Assert.Equal((Player.GoldMoney - gold).ToString(), TextOf(board, "passImg/goldImg/coin_value"));
        Assert.True(Player.GoldMoney >= gold + 100);
        // A fresh player starts with 0 EXP, so 50 is the level's reward alone.
        Assert.Equal(50, (int)Player.P_playerData.m_curExp);

        // Kill all and three headshots are met, a combo of five is not: two stars, and level 2 opens.
        ModeData adventure = SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure];
        // m_stars[0] holds level 1, so its 2 means the third objective was missed.
        Assert.Equal(2, adventure.m_stars[0]);
        Assert.Equal(2, adventure.GetUnlockLevel());

        // The next button: level 2 starts with its counters at zero; level 1's are kept.
        board.GetComponent<StartBattle>().NextLevelBattle();
        Assert.True(Play.Until(() => Application.loadedLevelName == "loading"));
        Assert.True(Play.Until(() => Application.loadedLevelName == "PlayScene_1", 10f));
        Engine.Run(0.1f);
        Assert.Equal(2, GlobalLevelData.Instance.levelNum);
        // The new level's counters start from zero.
        Assert.Equal(0, GameStatistics.GetKillEnemyCount());
        Assert.False(GameStatistics.GetKillAllEnemy());
        // LoadLevelData(1) gives true and brings back level 1's figures: three kills and the
        // counted headshots.
        Assert.True(GameStatistics.LoadLevelData(1));
        Assert.Equal(3, GameStatistics.GetKillEnemyCount());
        Assert.Equal(shots, GameStatistics.GetHitHeadCount());
        Assert.Empty(Engine.Errors);
    }
}
