// The weapon, drone and hero screens, opened from the lobby.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static GameDefine;
using static PlayerDataTests;

/// <summary>
/// Every test builds the lobby through Lobby, drives the screens with button clicks, MainFunc calls
/// and drags, then checks gold, diamonds, items and saved levels.
/// </summary>
public class UpgradeScreenTests
{
    private static PlayerDataManager Player
    {
        get { return PlayerDataManager.GetInstance(); }
    }

    /// <summary>
    /// Adds T to the child at path under root and returns that child; a wrong path makes Find
    /// return null, and the .gameObject access then throws.
    /// </summary>
    private static GameObject Hold<T>(GameObject root, string path) where T : Component
    {
        GameObject go = root.transform.Find(path).gameObject;
        go.AddComponent<T>();
        return go;
    }

    // The menu prefabs hold the screens' scripts, the lobby scene the gun and hero previews; then
    // the title's data setup and the lobby with its weapon button.
    private static void Lobby()
    {
        // Scripts are added to the loaded prefabs before any copy is made, so each screen the
        // lobby opens carries them. The weapon canvas gets ten attribute rows, five stars, a
        // material item and a drag area; the drone canvas gets three perks, a controller and a
        // material item.
        GameObject weapon = (GameObject)Resources.Load("PreLoadUI/WeaponCanvas");
        weapon.AddComponent<WeaponCanvasUI>();
        GameObject level = Hold<UIGunLevel>(weapon, "GunLevel");
        for (int i = 0; i < 10; i++)
        {
            Hold<UIGunLevelAttribute>(level, "info/scrollProperty/PanelAll/attr" + i);
        }
        for (int i = 0; i < 5; i++)
        {
            Hold<Image>(level, "start/star" + i);
        }
        Hold<EquipMaterItem>(level, "info/grid/materItem");
        Hold<DrogWeaponController>(weapon, "DragArea");
        GameObject drone = (GameObject)Resources.Load("PreLoadUI/DroneCanvas");
        drone.AddComponent<DroneUI>();
        for (int i = 1; i <= 3; i++)
        {
            Hold<DronePerk>(drone, "Panel/InfoPanel/PerkPanel/Perk" + i);
        }
        Hold<DrogDroneController>(drone, "Panel/UIDroneController");
        Hold<EquipMaterItem>(drone, "Panel/InfoPanel/SkillPanel/grid/materItem");
        // The level-up board prefab gets PlayLvUp on its Board child, which the hero test finds
        // later.
        Hold<PlayLvUp>((GameObject)Resources.Load("common/PlayerLvUpUi"), "Board");

        // Start runs the title's data setup before the menu scene loads, so player data exists
        // when the lobby scripts start.
        Start();
        Play.Load("MenuScene");
        GameObject root = GameObject.Find("MenuScene");
        // The scene's own control is used if one set Instance, otherwise one is added. Either way
        // its prefab names point at the two canvases prepared above.
        MainSceneControl scene = MainSceneControl.Instance ?? root.AddComponent<MainSceneControl>();
        scene.WeaponPrefab = "WeaponCanvas";
        scene.DronePrefab = "DroneCanvas";
        // The gun and hero preview objects get the controllers, gun, animator and drag area that
        // the event lookups and drag tests rely on.
        Hold<UIWeaponController>(GameObject.Find("GunCamera"), "Gun");
        GameObject hero = GameObject.Find("PlayerCamera");
        Hold<PlayerGun>(hero, "Player/Gun");
        Hold<Animator>(hero, "Player");
        Hold<UIPlayerController>(hero, "Player");
        Hold<DrogController>(root, "MainCanvas/DragArea");
        // MainFunc goes on a child named Imagefuc2 under the scene root, the path the weapon test
        // clicks through Program.Click.
        GameObject button = new GameObject("Imagefuc2");
        button.transform.SetParent(root.transform);
        button.AddComponent<MainFunc>();
        // The 0.1 s run lets every added script start before a test acts.
        Engine.Run(0.1f);
    }

    private static void Click(GameObject screen, string path)
    {
        // Invokes the button's listeners directly, then runs one frame so their effects appear.
        screen.transform.Find(path).GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
    }

    private static string Text(GameObject screen, string path)
    {
        return screen.transform.Find(path).GetComponent<Text>().text;
    }

    private static void Grant(EN_ObjectType type, int id, int num)
    {
        AddObjectManager.Instance.AddObjectByObjectInfo(Obj(type, id, num), 1);
    }

    private static void Drag(IDragHandler area, float from, float to)
    {
        // Only x moves: the drag begins at from and moves to to. From 100 to 60 the hero turns by
        // +40 degrees, and from 100 to 70 the gun's z angle becomes 30.
        PointerEventData e = new PointerEventData(null);
        e.position = new Vector2(from, 0);
        ((IBeginDragHandler)area).OnBeginDrag(e);
        e.position = new Vector2(to, 0);
        area.OnDrag(e);
    }

    [Fact]
    public void AWeaponPartLevelsUpForGoldAndMaterialsAndShowsAndSavesItsNewStats()
    {
        string dir = Play.Fresh();
        // The M4A1 in hand at part level 5: level 6 costs 500 gold and two weapon parts (301).
        PlayerPrefs.SetInt("11013GunLevel", 5);
        // Lobby runs after the PlayerPrefs write so the gun data loads at part level 5.
        Lobby();
        // The weapons button opens the screen on the gun in hand.
        Program.Click("MenuScene/Imagefuc2");
        // After this frame the weapon screen is open and MainFunc.m_weponMenu refers to it.
        Engine.Frame();
        GameObject screen = MainFunc.m_weponMenu;
        // With no parts the gold upgrade is refused with font content 591: gold stays at 5000 and
        // the level row still reads 5. The upText of the next-level combat value is kept to
        // compare after the upgrade.
        Click(screen, "GunLevel/info/buttonGrid/goldUpgrade");
        Assert.True(Shown(ChooseTextHandle.getFontContent(591)));
        Assert.Equal(5000, (int)Player.GoldMoney);
        Assert.Equal("5", Text(screen, "GunLevel/info/scrollProperty/PanelAll/attr0/curText"));
        string nextCE = Text(screen, "GunLevel/info/scrollProperty/PanelAll/attr1/upText");

        Grant(EN_ObjectType.ObjectItem, 301, 2);
        Click(screen, "GunLevel/info/buttonGrid/goldUpgrade");
        // Trace: 5000 − 500 = 4500 gold, 2 − 2 = 0 parts, level 6. The former upText is now the
        // curText and equals slot 0's saved Weapon_all_combat.
        Assert.Equal(4500, (int)Player.GoldMoney);
        Assert.Equal(0, ItemManager.instance.getItemNumById(301));
        Assert.Equal("6", Text(screen, "GunLevel/info/scrollProperty/PanelAll/attr0/curText"));
        Assert.Equal(nextCE, Text(screen, "GunLevel/info/scrollProperty/PanelAll/attr1/curText"));
        Assert.Equal(nextCE, Player.m_weaponData[0].Weapon_all_combat.ToString());

        Assert.Empty(Engine.Errors);

        Play.Restart(dir);
        Start();
        // After the restart GetParts(1101) reads part level 6 back from PlayerPrefs.
        Assert.Equal(6, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);
    }

    [Fact]
    public void AWeaponUpgradeShortOfGoldOrDiamondsChangesNothingAndDiamondsNeedNoMaterials()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("11013GunLevel", 5);
        Lobby();
        // gotoWeapon opens the screen straight on gun 1101, without the lobby button.
        MainFunc.gotoWeapon(1101);
        Engine.Frame();
        GameObject screen = MainFunc.m_weponMenu;
        Grant(EN_ObjectType.ObjectItem, 301, 2);
        // 5000 − 4600 = 400 gold, short of the 500 for level 6. The click opens the gold board,
        // and the gold, parts and level stay as they were.
        Player.MoneyChange(-4600);
        Click(screen, "GunLevel/info/buttonGrid/goldUpgrade");
        Assert.True(Opened("GoldGiftBoard"));
        Assert.Equal(400, (int)Player.GoldMoney);
        Assert.Equal(2, ItemManager.instance.getItemNumById(301));
        Assert.Equal(5, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);

        // Level 5 to 6 for 10 diamonds, the materials kept; then 11 diamonds with 5 left.
        Click(screen, "GunLevel/info/buttonGrid/diamondUpgrade");
        // The diamond click took 10: 100 − 10 = 90. Both parts are still there and the level is 6.
        Assert.Equal(90, (int)Player.Diamonds);
        Assert.Equal(2, ItemManager.instance.getItemNumById(301));
        Assert.Equal(6, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);
        // 90 − 85 = 5 diamonds, below the 11 the next level asks, so the click opens the diamond
        // board and the level stays 6.
        Player.DiamondsChange(-85);
        Click(screen, "GunLevel/info/buttonGrid/diamondUpgrade");
        Assert.True(Opened("DiamondGiftBoard"));
        Assert.Equal(5, (int)Player.Diamonds);
        Assert.Equal(6, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);
    }

    [Fact]
    public void AWeaponShownOnTheWeaponScreenIsBoughtAndEquipped()
    {
        string dir = Play.Fresh();
        Lobby();
        MainFunc.gotoWeapon(1106);
        Engine.Frame();
        GameObject screen = MainFunc.m_weponMenu;
        // The screen can show a gun the player does not own; IsNoHaveGunById confirms it is not
        // yet owned.
        Assert.Equal("Dragon", Text(screen, "GunLevel/name/typeNameText"));
        Assert.True(WeaponDataManager.instance.IsNoHaveGunById(1106));

        Grant(EN_ObjectType.ObjectDiamond, 0, 500);
        // The player has 100 + 500 = 600 diamonds, and the purchase leaves 100.
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_DRAGON, "0", EN_PAYMENT.SDK);
        Assert.Equal(100, (int)Player.Diamonds);
        // UseGun equips the gun; after a frame the hero preview holds a wpn_1106 clone among its
        // children, inactive ones included.
        GunDataManager.Instance.UseGun(1106);
        Engine.Frame();
        Transform hero = vp_GlobalEventReturn<GameObject>.Send("GetUIPlayer").transform;
        Assert.Contains(hero.GetComponentsInChildren<Transform>(true), t => t.name == "wpn_1106(Clone)");

        Play.Restart(dir);
        Start();
        // Slot 0 reloads as weapon 1106 with star ID 1106_1.
        Assert.Equal(1106, (int)Player.P_weaponData[0].m_weaponID);
        Assert.Equal("1106_1", Player.m_weaponData[0].wpnStarID);
    }

    [Fact]
    public void TheDroneLevelsUpForMaterialsAndGoldAndAPerkRerollCostsDiamonds()
    {
        Play.Fresh();
        Lobby();
        // Drone 101 at level 5: level 6 costs 1000 gold and two weapon parts.
        Grant(EN_ObjectType.ObjectDrone, 101, 1);
        // The drone is granted first, then its level is saved as 5; LoadDroneData reads that same
        // saved level.
        SaveManager.Instance.SaveDroneData(101, 5);
        MainFunc.GotoDrone();
        Engine.Frame();
        GameObject screen = MainFunc.m_droneCanvas;
        // The click is refused without parts: message 591 is shown and the level stays 5.
        Click(screen, "Panel/InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton");
        Assert.True(Shown(ChooseTextHandle.getFontContent(591)));
        Assert.Equal(5, SaveManager.Instance.LoadDroneData(101));

        Grant(EN_ObjectType.ObjectItem, 301, 2);
        Click(screen, "Panel/InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton");
        // Trace: 5000 − 1000 = 4000 gold, 2 − 2 = 0 parts, level 6; the drone panel label now
        // reads Lv.6.
        Assert.Equal(6, SaveManager.Instance.LoadDroneData(101));
        Assert.Equal(4000, (int)Player.GoldMoney);
        Assert.Equal(0, ItemManager.instance.getItemNumById(301));
        Assert.Equal("Lv.6", Text(screen, "Panel/DronePanel/LevelText"));

        // The first perk slot is open from level 1; a green perk's reroll costs 20 diamonds.
        string perk = PlayerPrefs.GetString("DronePerk1011");
        // PerkButton opens the perk panel. Perk1's ResetButton rerolls the perk saved under
        // DronePerk1011: 100 − 20 = 80 diamonds.
        Click(screen, "Panel/InfoPanel/PerkButton");
        Click(screen, "Panel/InfoPanel/PerkPanel/Perk1/ResetButton");
        Assert.Equal(80, (int)Player.Diamonds);
        Assert.NotEqual(perk, PlayerPrefs.GetString("DronePerk1011"));
        // The new perk's describe text from uac_pupils is part of the slot's Des label.
        string des = uac_pupils.Instance().getById(PlayerPrefs.GetString("DronePerk1011"), "pupils_describe");
        Assert.Contains(des, Text(screen, "Panel/InfoPanel/PerkPanel/Perk1/Des"));

        // A purple perk's reroll asks first: cancelling spends nothing, confirming pays its 80.
        PlayerPrefs.SetString("DronePerk1011", "12");
        // The drone screen is reopened so it reads perk 12, just written to PlayerPrefs, before
        // the next reroll.
        MainFunc.GotoDrone();
        Engine.Frame();
        Click(screen, "Panel/InfoPanel/PerkButton");
        Click(screen, "Panel/InfoPanel/PerkPanel/Perk1/ResetButton");
        // Cancel on the confirm board leaves 80 diamonds. The second reset with Comfrim pays all
        // 80, leaving 0.
        Click(GameObject.Find("CustomConfirmBoard(Clone)"), "CurUi/PanelBg/shopSuccess/Cancel");
        Assert.Equal(80, (int)Player.Diamonds);
        Click(screen, "Panel/InfoPanel/PerkPanel/Perk1/ResetButton");
        Click(GameObject.Find("CustomConfirmBoard(Clone)"), "CurUi/PanelBg/shopSuccess/Comfrim");
        Assert.Equal(0, (int)Player.Diamonds);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheHeroLevelsUpWithEXPAndTheBoardShowsHisStatsBeforeAndAfter()
    {
        Play.Fresh();
        Lobby();
        PopUiManager.GetInstance();
        // Level 1 needs 100 EXP, level 2 another 200.
        Player.m_playerData.HeroAddExp(350);
        // 350 − 100 − 200 = 50 EXP carried at level 3.
        Assert.Equal(3, Player.GetPlayerLevel());
        Assert.Equal(50, (int)Player.P_playerData.m_curExp);
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_LevelUp);
        Engine.Frame();
        // The board is found by the PlayLvUp script that Lobby put on the prefab's Board child.
        GameObject board = Object.FindObjectOfType<PlayLvUp>().gameObject;
        Assert.Equal("1", Text(board, "lvUpBg/lvUpMatel/bmBeforeLvup"));
        Assert.Equal("3", Text(board, "lvUpBg/lvUpMatel/bmAfterLvup"));
        // Base 1000, equipment 50, levels 0 and 100 more.
        Assert.Equal("1050", Text(board, "lvUpBg/lvUpInfoBg/hpbeforfText"));
        // The rows show 1050 at level 1 and 1150 at level 3.
        Assert.Equal("1150", Text(board, "lvUpBg/lvUpInfoBg/hpafterText"));

        // The last level of hero_up is the top.
        Player.AddExp(10000000);
        // Ten million EXP runs past every row, so the level stops at 30.
        Assert.Equal(30, Player.GetPlayerLevel());
    }

    [Fact]
    public void DraggingTurnsTheWeaponAndHeroPreviews()
    {
        Play.Fresh();
        Lobby();
        // GetUIPlayer returns the hero preview object through a global event.
        Transform hero = vp_GlobalEventReturn<GameObject>.Send("GetUIPlayer").transform;
        float y = hero.localEulerAngles.y;
        Drag(Object.FindObjectOfType<DrogController>(), 100, 60);
        // The comparison rounds both angles to three decimal places.
        Assert.Equal(y + 40f, hero.localEulerAngles.y, 3);

        MainFunc.gotoWeapon(1101);
        Engine.Frame();
        Transform gun = vp_GlobalEventReturn<GameObject>.Send("GetUIWeapon").transform;
        Drag(MainFunc.m_weponMenu.GetComponentInChildren<DrogWeaponController>(), 100, 70);
        // The gun's z angle ends at 30 after a 30-pixel move to the left.
        Assert.Equal(30f, gun.localEulerAngles.z, 3);
    }
}
