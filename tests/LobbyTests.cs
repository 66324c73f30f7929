// The lobby and level selection, from the start through the loading scene to MenuScene.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    // The start up to the lobby; then MainCanvas as the scene holds it: MainUiControl with its six
    // back-button sprites, AnimationPosition, and MainFunc on the bottom buttons.
    private static GameObject Lobby()
    {
        Play.Fresh();
        Play.Load("TitleScene");
        Program.Click("TitleScene");
        // Clicking the title starts the chain that ends in MenuScene. The 30-second limit covers
        // the loading scene in between, and a false result fails the test here rather than on a
        // later Find.
        Assert.True(Play.Until(() => Application.loadedLevelName == "MenuScene", 30f));
        Engine.Run(0.2f);
        GameObject canvas = GameObject.Find("MainCanvas");
        // The canvas is switched off before the components go on. Unity defers Awake and OnEnable
        // of components added to an inactive object until it is activated, so MainUiControl starts
        // only after m_sprite has been filled in below.
        canvas.SetActive(false);
        canvas.AddComponent<AnimationPosition>();
        MainUiControl ui = canvas.AddComponent<MainUiControl>();
        // The six sprites are named back0 to back5 so a test can tell from the back button's
        // sprite name which one MainUiControl chose: back4 inside a menu, back5 on the lobby.
        Sprite[] sprites = new Sprite[6];
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i] = new Sprite();
            sprites[i].name = "back" + i;
        }
        // m_sprite is private, so it is set by reflection. GetField returns null for a name it
        // cannot find, and SetValue on that null then throws.
        typeof(MainUiControl).GetField("m_sprite", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ui, sprites);
        // Buttons Imagefuc1 to Imagefuc7 each get their own MainFunc. The menus opened through
        // them are read back from MainFunc's static fields.
        for (int i = 1; i <= 7; i++)
        {
            canvas.transform.Find("PanelBtm/Imagefuc" + i).gameObject.AddComponent<MainFunc>();
        }
        canvas.SetActive(true);
        // The short run lets the newly enabled components start before the caller reads the
        // canvas.
        Engine.Run(0.2f);
        return canvas;
    }

    // The level menu prefab with the scripts and sprites its art holds.
    private static void LevelPrefab()
    {
        // The prefab name is read when the level menu is created, so it has to be set before
        // OpenLevelMenu.
        MainSceneControl.Instance.LevelPrefab = "LevelCanvas";
        // Components are added to the loaded prefab asset, not to a scene object, so every clone
        // made from it afterwards carries them.
        GameObject prefab = Resources.Load<GameObject>("PreLoadUI/LevelCanvas");
        prefab.AddComponent<LevelManager>();
        prefab.transform.Find("BattlePanel").gameObject.AddComponent<StartBattle>();
        prefab.transform.Find("directionButton").gameObject.AddComponent<DirectionButtonEvent>();
        StarAwardManager star = prefab.transform.Find("StarAward").gameObject.AddComponent<StarAwardManager>();
        // The star box gets two sprites in each array. Only the array lengths matter here, since
        // the sprites are blank.
        star.m_sprites = new[] { new Sprite(), new Sprite() };
        star.m_BoxSprites = new[] { new Sprite(), new Sprite() };
    }

    /// <summary>
    /// Marks adventure levels 1 through last as passed, all with the same star count. The next
    /// level then opens: passing 24 opens 25 and passing 39 opens 40, as the tests below expect.
    /// </summary>
    private static void PassLevels(int last, int stars)
    {
        for (int i = 1; i <= last; i++)
        {
            SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].PassLevel(i, stars);
        }
    }

    private static GameObject OpenLevelMenu()
    {
        // The click goes through the real button. The result is whatever MainFunc.m_currentMenu
        // holds afterwards, so the caller gets the lobby canvas back if no menu opened.
        Program.Click("MainCanvas/SelectMode/Mode/SceneButton");
        Engine.Run(0.2f);
        return MainFunc.m_currentMenu;
    }

    // The map panel in the middle of the level menu.
    private static Transform ShownPage(Transform menu)
    {
        // Each map panel's MapPanelData.m_pos gives its slot, and 0 is the one in view. The method
        // returns null when no panel has slot 0; a panel without MapPanelData throws.
        foreach (Transform panel in menu.Find("allMap"))
        {
            if (panel.GetComponent<MapPanelData>().m_pos == 0)
            {
                return panel;
            }
        }
        return null;
    }

    private static string TextAt(Transform t, string path)
    {
        // Find returns null on a wrong path, so a bad path fails with an exception rather than a
        // false assert.
        return t.Find(path).GetComponent<Text>().text;
    }

    private static bool ActiveAt(Transform t, string path)
    {
        // activeSelf is the object's own flag, so a parent being switched off does not make this
        // false.
        return t.Find(path).gameObject.activeSelf;
    }

    [Fact]
    public void LobbyShowsGoldDiamondsLevelAndCombatPowerThatCountsToItsNewValue()
    {
        GameObject canvas = Lobby();
        // Gold rises by 250 while combat power stays 138. The panel then shows 5250, so the fresh
        // save starts with 5000 gold.
        PlayerDataManager.GetInstance().MoneyChange(250);
        Text power = GameObject.Find("MenuScene/valueNum").GetComponent<Text>();
        Assert.Equal("138", power.text);

        canvas.GetComponent<MainUiControl>().ShowPlayerDetail();
        Engine.Run(0.2f);
        Transform info = canvas.transform.Find("PanelInfo");
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal("5250", TextAt(info, "GoldText"));
        Assert.Equal("100", TextAt(info, "DiamondText"));
        Assert.Equal("1", TextAt(info, "LevelText"));
        Assert.Equal("138", TextAt(info, "FightText"));

        // A stronger gun in hand: the counter runs up to the new value, then its icon goes.
        GunDataManager.Instance.UseGun(GunDataManager.Instance.AddGun(1106, 3));
        // Equipping the added gun raises the computed power from 138 to 202 at once, while the
        // lobby text only catches up over time.
        Assert.Equal(202, PVP_PublicMethod.GetFightCapital());
        Engine.Run(0.2f);
        // After 0.2 seconds the counter is strictly between the old and new values and fightStatus
        // shows. After two more seconds it reads 202 and fightStatus is hidden.
        int shown = int.Parse(power.text);
        Assert.InRange(shown, 139, 201);
        Assert.True(ActiveAt(GameObject.Find("MenuScene").transform, "fightStatus"));
        Engine.Run(2f);
        Assert.Equal("202", power.text);
        Assert.False(ActiveAt(GameObject.Find("MenuScene").transform, "fightStatus"));
        // Engine.Errors collects errors logged during the run, and any one of them fails the test
        // even if every check passed.
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LobbyButtonsOpenTheirMenusAndBackReturnsToTheLobby()
    {
        GameObject canvas = Lobby();
        // These are the prefab names for each lobby menu. The table below expects them with the
        // (Clone) suffix Unity gives instantiated copies.
        MainSceneControl control = MainSceneControl.Instance;
        control.ShopPrefab = "ShopCanvas";
        control.WeaponPrefab = "WeaponCanvas";
        control.MissionPrefab = "MissionCanvas";
        control.DronePrefab = "DroneCanvas";
        control.ActivityPrefab = "ActivityCanvas";
        control.GoldenPrefab = "GoldenCanvas";
        control.PVP_Prefab = "PVPCanvas";
        // The lobby and every menu share this back button image, and its sprite shows which state
        // MainUiControl is in.
        Image back = GameObject.Find("BackBtnImage").GetComponent<Image>();
        // Versus stays shut before level 25; the lobby reads that again each time it shows.
        Program.Click("MainCanvas/SelectMode/Mode/PVPButton");
        Engine.Run(0.2f);
        // A refused versus click leaves m_currentMenu on the lobby canvas and keeps the canvas
        // shown.
        Assert.Same(canvas, MainFunc.m_currentMenu);
        Assert.True(canvas.activeSelf);
        // Passing levels 1 to 24 opens level 25. The loop below then clicks the versus button
        // again and expects PVPCanvas this time.
        PassLevels(24, 3);
        // Each row pairs a button path under MainCanvas with the clone name of the menu it must
        // open.
        string[,] menus =
        {
            { "PanelBtm/Imagefuc6", "ShopCanvas(Clone)" },
            { "PanelBtm/Imagefuc2", "WeaponCanvas(Clone)" },
            { "PanelBtm/Imagefuc1", "NewEquipCanvas(Clone)" },
            { "PanelBtm/Imagefuc4", "MissionCanvas(Clone)" },
            { "DroneButton", "DroneCanvas(Clone)" },
            { "SelectMode/Mode/ZombieButton", "GoldenCanvas(Clone)" },
            { "SelectMode/Mode/PVPButton", "PVPCanvas(Clone)" },
        };
        // For every row, the menu opens active, the lobby hides and the back sprite becomes back4.
        // Back then hides the menu, shows the lobby and sets back5, and the next row starts from
        // that lobby state.
        for (int i = 0; i < menus.GetLength(0); i++)
        {
            Program.Click("MainCanvas/" + menus[i, 0]);
            Engine.Run(0.2f);
            GameObject menu = MainFunc.m_currentMenu;
            Assert.Equal(menus[i, 1], menu.name);
            Assert.True(menu.activeInHierarchy);
            Assert.False(canvas.activeSelf);
            Assert.Equal("back4", back.sprite.name);
            Program.Click("BackBtnImage");
            Engine.Run(0.1f);
            Assert.True(canvas.activeSelf);
            Assert.False(menu.activeSelf);
            Assert.Equal("back5", back.sprite.name);
        }

        // On the lobby the back button opens the settings, which lead to help and about.
        Transform t = canvas.transform;
        MainUiControl ui = canvas.GetComponent<MainUiControl>();
        Program.Click("BackBtnImage");
        Assert.True(ActiveAt(t, "SettingPanel"));
        // GoHelp swaps SettingPanel for HelpPanel. BackSetting followed by GoAbout shows
        // AboutPanel and leaves HelpPanel off.
        ui.GoHelp();
        Assert.True(ActiveAt(t, "HelpPanel"));
        Assert.False(ActiveAt(t, "SettingPanel"));
        ui.BackSetting();
        ui.GoAbout();
        Assert.True(ActiveAt(t, "AboutPanel"));
        Assert.False(ActiveAt(t, "HelpPanel"));

        // The attendance button and OpenActCenter together show SignInCenter inside
        // ActivityCanvas. That canvas is held in MainFunc.m_activityMenu, a field apart from
        // m_currentMenu.
        Program.Click("MainCanvas/PanelPresent/PresentAttendance");
        ui.OpenActCenter();
        Engine.Run(0.1f);
        Assert.True(GameObject.Find("SignInCenter(Clone)").activeInHierarchy);
        Assert.Equal("ActivityCanvas(Clone)", MainFunc.m_activityMenu.name);
        Assert.True(MainFunc.m_activityMenu.activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelMapPagesChaptersKeepsLockedLevelsShutAndStartsALevelThroughTheLoadingScene()
    {
        // The lobby's return value is not needed here. The level prefab is prepared before the
        // menu is cloned from it.
        Lobby();
        LevelPrefab();
        GameObject menu = OpenLevelMenu();
        Transform t = menu.transform;
        Assert.Equal("LevelCanvas(Clone)", menu.name);
        // Page 0 is chapter 1, shown by map_2. map_1 is off and the left arrow is hidden because
        // no page lies before the first.
        Assert.Equal(0, menu.GetComponent<LevelManager>().CurPage);
        Assert.False(ActiveAt(t, "allMap/map_1"));
        // On a fresh save only level 1 is open: its lock is off and level 2's lock is on.
        Assert.Equal("1", TextAt(t, "allMap/map_2/level/level_1/levelText"));
        Assert.False(ActiveAt(t, "allMap/map_2/level/level_1/lock"));
        Assert.True(ActiveAt(t, "allMap/map_2/level/level_2/lock"));
        Assert.False(ActiveAt(t, "directionButton/leftButton"));

        // A locked level does not open the battle panel.
        Program.Click(menu.name + "/allMap/map_2/level/level_2");
        Assert.False(ActiveAt(t, "BattlePanel"));

        // The next chapter slides in, locked; back again.
        Program.Click(menu.name + "/directionButton/rightButton");
        // 0.6 seconds covers the slide, after which map_3 sits at x 0. Its first level reads 6, so
        // a chapter holds five levels and chapter 2 is levels 6 to 10.
        Engine.Run(0.6f);
        Assert.Equal(1, menu.GetComponent<LevelManager>().CurPage);
        Assert.Equal(0f, t.Find("allMap/map_3").localPosition.x);
        Assert.Equal("6", TextAt(t, "allMap/map_3/level/level_1/levelText"));
        // lockImage covers the whole chapter, since level 6 is not open yet.
        Assert.True(ActiveAt(t, "allMap/map_3/lockImage"));
        Assert.True(ActiveAt(t, "directionButton/leftButton"));
        Program.Click(menu.name + "/directionButton/leftButton");
        Engine.Run(0.6f);
        Assert.Equal(0, menu.GetComponent<LevelManager>().CurPage);
        Assert.Equal(0f, t.Find("allMap/map_2").localPosition.x);

        // Level 1 is open, so this click shows BattlePanel with its energy cost of 5.
        Program.Click(menu.name + "/allMap/map_2/level/level_1");
        Assert.True(ActiveAt(t, "BattlePanel"));
        Assert.Equal("-5", TextAt(t, "BattlePanel/Energy/Text"));
        // A fresh save holds 30 energy. StartLoading takes the 5, leaving 25.
        Assert.Equal(30, PlayerPrefs.GetInt("Energy"));
        // The time is taken just before StartLoading so the saved EnergyTime, stored as DateTime
        // ticks in a string, can be bounded on both sides.
        System.DateTime spent = System.DateTime.Now;
        t.Find("BattlePanel").GetComponent<StartBattle>().StartLoading();
        Assert.Equal(25, PlayerPrefs.GetInt("Energy"));
        // Energy comes back from when it was spent, not from the start.
        Assert.InRange(new System.DateTime(long.Parse(PlayerPrefs.GetString("EnergyTime"))), spent, System.DateTime.Now);
        // StartLoading also fills GlobalLevelData with level 1 of adventure mode, to be played in
        // PlayScene_1.
        Assert.Equal(1, GlobalLevelData.Instance.levelNum);
        Assert.Equal(EN_MODETYPE.E_Adventure, GlobalLevelData.Instance.CurModeType);
        Assert.Equal("PlayScene_1", GlobalLevelData.Instance.m_nextScene);
        Assert.Empty(Engine.Errors);

        // The level's story first, a tap a line; then the loading scene, then the battle.
        Program.Click("StoryBoard");
        Program.Click("StoryBoard");
        // One frame after the second tap the game is in the loading scene, and the battle scene
        // follows within ten seconds.
        Engine.Frame();
        Assert.Equal("loading", Application.loadedLevelName);
        Assert.True(Play.Until(() => Application.loadedLevelName == "PlayScene_1", 10f));
    }

    [Fact]
    public void TheMapsLastLevelCostsItsEnergyStartsItsBattleAndWithoutEnoughEnergySaysSo()
    {
        Lobby();
        // Passing levels 1 to 39 opens level 40, so the menu opens on its chapter. Since 40 = 7 ×
        // 5 + 5, that is the fifth level of chapter 8.
        PassLevels(39, 3);
        LevelPrefab();
        Transform t = OpenLevelMenu().transform;
        // The page in view is found by its slot, so the test does not depend on which map object
        // holds it.
        Transform page = ShownPage(t);
        Assert.Equal("40", TextAt(page, "level/level_5/levelText"));
        Program.Click(t.name + "/allMap/" + page.name + "/level/level_5");
        Assert.Equal("-5", TextAt(t, "BattlePanel/Energy/Text"));
        // Spending 26 of the 30 energy leaves 4, one short of the level's cost of 5.
        Assert.True(EnergyMgr.Instance.CostEnergy(26));
        StartBattle battle = t.Find("BattlePanel").GetComponent<StartBattle>();
        // With 4 energy, StartLoading leaves energy at 4, shows the dialog and stays in MenuScene.
        battle.StartLoading();
        Engine.Run(0.2f);
        Assert.Equal(4, PlayerPrefs.GetInt("Energy"));
        Assert.Equal("体力不足。", TextAt(GameObject.Find("DialogBoard(Clone)").transform, "CurUi/PanelBg/shopSuccess/buySuccessText"));
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);

        // One more point makes exactly 5. The same panel then starts the level, leaving 0 energy
        // and sending level 40 to PlayScene_3.
        EnergyMgr.Instance.AddEnergy(1);
        battle.StartLoading();
        Assert.Equal(0, PlayerPrefs.GetInt("Energy"));
        Assert.Equal(40, GlobalLevelData.Instance.levelNum);
        Assert.Equal("PlayScene_3", GlobalLevelData.Instance.m_nextScene);
        Assert.True(Play.Until(() => Application.loadedLevelName == "PlayScene_3", 10f));
    }

    [Fact]
    public void AFullChaptersStarRewardIsClaimedOnce()
    {
        Lobby();
        // Levels 1 to 4 with three stars and level 5 with two give chapter 1 14 of its 15 stars
        // (five levels × 3).
        PassLevels(4, 3);
        SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].PassLevel(5, 2);
        LevelPrefab();
        Transform t = OpenLevelMenu().transform;
        StarAwardManager box = t.Find("StarAward").GetComponent<StarAwardManager>();
        // The map opens on the newest open level's chapter (2); chapter 1 is a page back.
        Assert.Equal("0/15", TextAt(t, "StarAward/StarCount"));
        // Paging left returns to chapter 1, whose counter reads 14/15 and whose level 5 shows 2/3.
        Program.Click(t.name + "/directionButton/leftButton");
        Engine.Run(0.6f);
        Assert.Equal("14/15", TextAt(t, "StarAward/StarCount"));
        Assert.Equal("2/3", TextAt(ShownPage(t), "level/level_5/starText"));
        // Opening the box page and pressing GetDiamond short of 15 stars leaves diamonds at the
        // fresh save's 100.
        box.BoxBtnClick();
        StarAwardPg page = t.Find("StarAwardPg/StarAwardPg").GetComponent<StarAwardPg>();
        page.GetDiamond();
        Assert.Equal(100, (int)PlayerDataManager.GetInstance().Diamonds);
        page.ClosePage();

        // Fifteen stars: the reward (20 diamonds for chapter 1) is claimed once.
        SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].PassLevel(5, 3);
        // Closing and reopening the menu makes it read the new star total, and the chapter then
        // has to be paged to again.
        MainFunc.back();
        OpenLevelMenu();
        Program.Click(t.name + "/directionButton/leftButton");
        Engine.Run(0.6f);
        Assert.Equal("15/15", TextAt(t, "StarAward/StarCount"));
        // The chapter flag is 1 before the claim and 2 after it. The second GetDiamond finds 2 and
        // adds nothing, so diamonds go from 100 to 120 once.
        Assert.Equal(1, SaveManager.Instance.GetChapterDimandFlag(1));
        box.BoxBtnClick();
        Assert.Equal("X20", TextAt(t, "StarAwardPg/StarAwardPg/Diamond/count"));
        Assert.True(ActiveAt(t, "StarAwardPg/StarAwardPg/BtnStatus/BeReceive"));
        page.GetDiamond();
        page.GetDiamond();
        Assert.Equal(120, (int)PlayerDataManager.GetInstance().Diamonds);
        Assert.Equal(2, SaveManager.Instance.GetChapterDimandFlag(1));
        // After the claim the BeReceive button is off.
        Assert.False(ActiveAt(t, "StarAwardPg/StarAwardPg/BtnStatus/BeReceive"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GoldenPanelShowsEachStagesStateFromItsTableAndTheSave()
    {
        GameObject canvas = Lobby();
        // Levels up to 12 open: gold (lock_level 10) and crack (12) open, zombie (14) and blast (16) shut.
        PassLevels(11, 3);
        // The gold stage has count 2 saved with today's enter time and shows 3. The crack stage
        // has count 4 with no enter time saved and shows 1, as on a new day.
        SaveManager.Instance.SaveGoldenTimes(EN_MODETYPE.E_Golden1, 2);
        SaveManager.Instance.SaveGoldenTimesEnterTime(EN_MODETYPE.E_Golden1, System.DateTime.Now.ToString());
        SaveManager.Instance.SaveGoldenTimes(EN_MODETYPE.E_Golden2, 4);
        MainSceneControl.Instance.GoldenPrefab = "GoldenCanvas";
        // GoldenCanvas is added to the prefab asset so the clone opened by ZombieButton carries
        // it.
        Resources.Load<GameObject>("PreLoadUI/GoldenCanvas").AddComponent<GoldenCanvas>();
        Program.Click("MainCanvas/SelectMode/Mode/ZombieButton");
        Engine.Run(0.2f);
        Transform root = MainFunc.m_currentMenu.transform.Find("Root");
        Assert.True(root.gameObject.activeInHierarchy);
        Assert.False(canvas.activeSelf);

        // Today's count for a stage entered today; a new day shows one play.
        Assert.True(root.Find("GoldButton").GetComponent<Button>().interactable);
        Assert.Equal("3", TextAt(root, "GoldButton/Text"));
        Assert.True(root.Find("CrackButton").GetComponent<Button>().interactable);
        Assert.False(ActiveAt(root, "CrackButton/Lock"));
        Assert.Equal("1", TextAt(root, "CrackButton/Text"));
        // Each locked stage has its button not interactable, its lock shown and its count text
        // hidden.
        foreach (string shut in new[] { "ZombieButton", "BlastButton" })
        {
            Assert.False(root.Find(shut).GetComponent<Button>().interactable);
            Assert.True(ActiveAt(root, shut + "/Lock"));
            Assert.False(ActiveAt(root, shut + "/Text"));
        }
        Assert.Empty(Engine.Errors);
    }
}
