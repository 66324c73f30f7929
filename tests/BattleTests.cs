// The battle, the player's side: start, firing, items and skills, damage and the end.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    // A level started from the lobby. _save runs in the lobby, _prefab before the first loading
    // (what the game's prefabs hold), and the battle scene gets what the scene holds beside the
    // scripts the start puts on its root.
    private static PlayerData Battle(int _level, Action _save = null, Action _prefab = null, Action _start = null)
    {
        // Each battle starts from a fresh save, so one test's purchases don't carry into the next.
        Play.Fresh();
        Engine.SceneLoaded = scene =>
        {
            // Set up while a scene is built, so the stand-in takes them for the prefabs' own.
            if (scene == "TitleScene")
            {
                // The enemy models get a script, an Animator and Head and Body hit boxes on the
                // Enemy layer, with the body one unit down.
                Prefab("actor/common/AudioMgr", typeof(AudioMusicManager));
                foreach (string model in new[] { "1001", "1002" })
                {
                    GameObject enemy = Prefab("actor/enemy/enemy" + model, typeof(EnemyModel));
                    enemy.transform.Find("Model").gameObject.AddComponent<Animator>();
                    AddPart(enemy, "Head", Layers.Enemy, typeof(HitPoint));
                    AddPart(enemy, "Body", Layers.Enemy, typeof(BodyPoint)).localPosition = new Vector3(0, -1, 0);
                }
                // The revive script goes on the Board child of ReBornPresent. GiveUp looks for its
                // ButtonEnd under Board.
                Prefab("common/ReBornPresent").transform.Find("Board").gameObject.AddComponent<ReBornManager>();
                _prefab?.Invoke();
            }
            // Build gives the scene's root, and the battle parts below hang off it.
            GameObject root = SceneTable.Build(scene);
            if (scene.StartsWith("PlayScene_"))
            {
                GameObject.Find("Main Camera").AddComponent<Shoot>();
                // The player's body is a hit box on the Police layer, so enemy shots have
                // something to strike.
                AddPart(root, "PlayerBody", Layers.Police, typeof(BodyPoint));
                // The first spawn point is 20 units straight ahead, the spot the tests' sight
                // positions are built around.
                GameObject.Find("spawn_1").transform.position = new Vector3(0, 0, 20);
                root.transform.Find("BigSkill").gameObject.AddComponent<PlaySkills>();
                // The items are matched to buttons by index: item_1 is the medkit, item_2 the
                // grenade and item_3 the rocket.
                GameDefine.itemIDs[] items = { GameDefine.itemIDs.E_Cure, GameDefine.itemIDs.E_Grenades, GameDefine.itemIDs.E_RPG };
                for (int i = 0; i < items.Length; i++)
                {
                    root.transform.Find("itemManager/item_" + (i + 1)).gameObject.AddComponent<ItemButton>().m_item = items[i];
                }
            }
        };
        Play.Load("TitleScene");
        Program.Click("TitleScene");
        Assert.True(Play.Until(() => Application.loadedLevelName == "MenuScene", 30f));
        // _save runs in the lobby, after the save is loaded and before the level starts, so its
        // changes are in place for the battle.
        _save?.Invoke();
        GlobalLevelData.Instance.levelNum = _level;
        if (_start != null)
        {
            _start();
        }
        else
        {
            // The default start goes through StartBattle.StartLoading on the lobby's battle
            // button. _start can replace it, for golden or endless entries.
            GameObject.Find("BattleButton").AddComponent<StartBattle>().StartLoading();
        }
        // For up to 20 frames while the lobby is still loaded, any story board is clicked away so
        // the loading can go on.
        for (int i = 0; i < 20 && Application.loadedLevelName == "MenuScene"; i++)
        {
            GameObject story = GameObject.Find("StoryBoard");
            if (story != null) story.GetComponent<Button>().onClick.Invoke();
            Engine.Frame();
        }
        Assert.True(Play.Until(() => Application.loadedLevelName.StartsWith("PlayScene_"), 30f));
        Engine.Run(0.1f);
        // The player data comes from the GETPLAYERDATA return event once the battle has run for
        // 0.1 s.
        return vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
    }

    private static GameObject Prefab(string _path, Type _script = null)
    {
        GameObject prefab = (GameObject)Resources.Load(_path, typeof(GameObject));
        // A script is added only when one is given. The loaded prefab is returned either way.
        if (_script != null) prefab.AddComponent(_script);
        return prefab;
    }

    // A part with a hit box, as the model holds it.
    private static Transform AddPart(GameObject _owner, string _name, int _layer, Type _mark)
    {
        // The part is found by name under the owner. It gets the layer, a Collider, a MeshRenderer
        // and an optional marker script.
        GameObject part = _owner.transform.Find(_name).gameObject;
        part.layer = _layer;
        part.AddComponent<Collider>();
        part.AddComponent<MeshRenderer>();
        if (_mark != null) part.AddComponent(_mark);
        return part.transform;
    }

    // A text of the battle screen, shown or not.
    private static string TextAt(string _path)
    {
        return BattleUIManager.Instance.transform.Find(_path).GetComponent<Text>().text;
    }

    // Whether a live object has this name (GameObject.Find answers a placeholder for any name).
    private static bool Exists(string _name)
    {
        return Array.Exists(UnityEngine.Object.FindObjectsOfType<GameObject>(), g => g.name == _name);
    }

    private static List<EnemyModel> Enemies()
    {
        return new List<EnemyModel>(UnityEngine.Object.FindObjectsOfType<EnemyModel>());
    }

    // The first wave is on the field (a frame on, their behaviour trees have started); the world
    // then stands still, with the enemies where the test puts them.
    private static List<EnemyModel> HoldFirstWave(params Vector3[] _places)
    {
        // The wait is for exactly two enemies. _places must then have at least two entries, one
        // for each enemy in search order.
        Assert.True(Play.Until(() => Enemies().Count == 2, 10f));
        Engine.Frame();
        // StopAllEnemys freezes the wave, so the positions set next stay where they are.
        EnemyBornManager.Instance.StopAllEnemys();
        List<EnemyModel> enemies = Enemies();
        for (int i = 0; i < enemies.Count; i++)
        {
            enemies[i].transform.position = _places[i];
        }
        return enemies;
    }

    [Fact]
    public void BattleStartsWithTheSavedWeaponsHpAndItemsOnScreen()
    {
        PlayerData p = Battle(1, () =>
        {
            // 1106 is added and used, so it fills the first weapon slot, and its fire power of 39
            // is checked.
            GunDataManager.Instance.UseGun(GunDataManager.Instance.AddGun(1106, 1));
            ItemManager.instance.SetItemNum(402, 2);
            ItemManager.instance.SetItemNum(901, 3);
            SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].PassLevel(2, 3);
        });
        Assert.True(BattleUIManager.Instance.transform.Find("BigSkill").gameObject.activeSelf);
        Assert.Equal(1106, (int)p.HeroData1.hero_cur_weaponID);
        Assert.Equal(39f, (float)p.WeaponData.Weapon_fire_power);
        Assert.Equal(1106, (int)p.P_weapondata[0].m_weaponID);
        Assert.Equal((int)PlayerDataManager.GetInstance().P_weaponData[1].m_weaponID, (int)p.P_weapondata[1].m_weaponID);
        // The expected maximum HP is built from a new HeroData with the player's level, weapon
        // 1106 and the equipment, and not from the battle's own value.
        int maxHp = new HeroData(1, PlayerDataManager.GetInstance().GetPlayerLevel(), 1106, PlayerDataManager.GetInstance().P_playerData.m_equipID).hero_total_HP;
        Assert.Equal(maxHp, (int)p.Hero_CurHP);
        Assert.Equal(maxHp + "/" + maxHp, TextAt("HP/HPText"));
        // The magazine label shows a full 30 at the start.
        Assert.Equal("30", TextAt("BulletNum"));
        Assert.Equal("2", TextAt("itemManager/item_2/NumText"));
        Assert.Equal("3", TextAt("BigSkill/BombNumText"));
        // The game mode must match level_mode in row 1001 of the level table.
        Assert.Equal(level.Instance().getIntById("1001", "level_mode"), GameModeManager.GameMode);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShotsHitWhatTheSightIsOnWithTheWeaponsDamageAndTheMagazineAndWeaponChoiceHold()
    {
        PlayerData p = Battle(1);
        // The target at y = 1 puts the body in the sight. The second enemy, at x = 10, is out of
        // it.
        List<EnemyModel> enemies = HoldFirstWave(new Vector3(0, 1, 20), new Vector3(10, 0, 20));
        EnemyModel target = enemies[0];
        // The attack is the fire power times 1 plus the hero's weapon bonus. Each hit then takes
        // off the part's defence.
        float attack = (float)p.WeaponData.Weapon_fire_power * (1 + (float)p.HeroData1.hero_total_wpn);
        float crit = p.WeaponData.Crit_damage;

        // The sight is on the body, then on the head.
        BattleUIManager.Instance.Fire();
        float body = 100 - target.Enemy_CurrentHp;
        // The body damage is 100 minus the HP left, because enemies start at 100. It is either a
        // plain hit or a critical one.
        Assert.Contains(body, new[] { attack - target.Enemy_def_body, (attack - target.Enemy_def_body) * crit });
        target.transform.position = new Vector3(0, 0, 20);
        float hp = target.Enemy_CurrentHp;
        BattleUIManager.Instance.Fire();
        float head = (attack - target.Enemy_def_head) * p.WeaponData.headshot_damage;
        // A critical headshot can't take more than the HP left, so the check caps it at hp.
        Assert.Contains(hp - target.Enemy_CurrentHp, new[] { head, Mathf.Min(head * crit, hp) });
        Assert.Equal(100f, enemies[1].Enemy_CurrentHp);
        // Two shots fired: 30 - 2 = 28 rounds.
        Assert.Equal("28", TextAt("BulletNum"));

        // The magazine empties, a shot then does nothing until the reload is over.
        target.transform.position = new Vector3(0, 10, 20);
        for (int i = 0; i < 28; i++) BattleUIManager.Instance.Fire();
        Assert.Equal("0", TextAt("BulletNum"));
        target.transform.position = new Vector3(0, 0, 20);
        hp = target.Enemy_CurrentHp;
        BattleUIManager.Instance.Fire();
        Assert.Equal(hp, target.Enemy_CurrentHp);
        // The wait is weapon row 1101's reload time plus 0.1 s. After it, the magazine shows 30
        // again.
        Engine.Run(wpnConfig.Instance().getFloatById("1101", "reload_speed") + 0.1f);
        Assert.Equal("30", TextAt("BulletNum"));

        // The change button takes up the next weapon, whose magazine is loaded.
        BattleUIManager.Instance.transform.Find("ChangeButton").GetComponent<Button>().onClick.Invoke();
        int next = p.P_weapondata[1].m_weaponID;
        Assert.Equal(next, (int)p.HeroData1.hero_cur_weaponID);
        Engine.Run(wpnConfig.Instance().getFloatById(next.ToString(), "reload_speed") + 0.1f);
        // The expected count is the magazine_size of the new weapon's row, as a string.
        Assert.Equal(wpnConfig.Instance().getById(next.ToString(), "magazine_size"), TextAt("BulletNum"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GrenadesAndTheBombStrikeUseAnItemAndDamageWhatIsInRangeAndThenOfferMore()
    {
        PlayerData p = Battle(1, () =>
        {
            // There is one grenade and one bomb strike, so the second press of each opens a buy
            // board.
            ItemManager.instance.SetItemNum(402, 1);
            ItemManager.instance.SetItemNum(901, 1);
            SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].PassLevel(2, 3);
        }, () =>
        {
            GameObject grenade = Prefab("actor/bullet/PlayerGrenade", typeof(Grenades));
            grenade.AddComponent<Explosion>();
            grenade.transform.Find("Core");
            grenade.transform.Find("Tail").gameObject.AddComponent<GrenadesTail>();
            Prefab("actor/bullet/AvatarBomb", typeof(Explosion));
            BuyBoard();
        });
        // The second enemy, at (30, 0, 11), is far off to the side, outside the grenade's reach.
        List<EnemyModel> enemies = HoldFirstWave(new Vector3(0, 1, 20), new Vector3(30, 0, 11));

        // A grenade flies to the enemy in the sight; the other one is out of its range.
        Transform root = BattleUIManager.Instance.transform;
        root.Find("itemManager/item_2").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, ItemManager.instance.getItemNumById(402));
        Assert.Equal("0", TextAt("itemManager/item_2/NumText"));
        // The grenade has 1.5 s to land and blow.
        Engine.Run(1.5f);
        Assert.Equal(0f, enemies[0].Enemy_CurrentHp);
        Assert.Equal(100f, enemies[1].Enemy_CurrentHp);
        // With no grenades left, the button opens the buy board after a frame and stops time.
        root.Find("itemManager/item_2").GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
        Assert.True(Exists("ItemBuyBoard(Clone)"));
        GameObject board = GameObject.Find("ItemBuyBoard(Clone)");
        Assert.Equal(0f, Time.timeScale);
        board.transform.Find("Board/PanelBg/shopBoard/backUI/Close").GetComponent<Button>().onClick.Invoke();

        // The bomb strike covers the ground before the player.
        enemies[1].transform.position = new Vector3(0, 0, 11);
        root.Find("BigSkill").GetComponent<Button>().onClick.Invoke();
        Engine.Run(2.5f);
        Assert.Equal(0, ItemManager.instance.getItemNumById(901));
        Assert.Equal("0", TextAt("BigSkill/BombNumText"));
        Assert.Equal(0f, enemies[1].Enemy_CurrentHp);
        root.Find("BigSkill").GetComponent<Button>().onClick.Invoke();
        Assert.True(Exists("AvatarBombBuyBoard(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    // The buy board the item buttons open, and its text.
    private static void BuyBoard()
    {
        Prefab("common/ItemBuyBoard").transform.Find("Board").gameObject.AddComponent<BuyItemNotice>();
    }

    private static string BuyBoardText()
    {
        // A frame lets the buy board be made before its description is read.
        Engine.Frame();
        return GameObject.Find("ItemBuyBoard(Clone)").transform.Find("Board/PanelBg/shopBoard/content/buyDescribeText").GetComponent<Text>().text;
    }

    [Fact]
    public void TheMedkitHealsByItsItemRowAndThenOffersMore()
    {
        PlayerData p = Battle(1, () => ItemManager.instance.SetItemNum(403, 1), BuyBoard);
        EnemyModel enemy = HoldFirstWave(new Vector3(0, 1, 20), new Vector3(10, 1, 20))[0];
        int max = p.HeroData1.hero_total_HP;
        // Zero-value hits are sent until HP is at least 400 below the maximum, leaving room for
        // the heal. The loop stops after 10000 sends.
        for (int i = 0; i < 10000 && p.Hero_CurHP > max - 400; i++)
        {
            vp_TargetEvent<DamageInfo>.Send(p.gameObject, EventName.DAMAGE, new DamageInfo(enemy, DamageInfo.DamageType.EnemyHand, enemy.transform, 0));
        }
        int hp = p.Hero_CurHP;
        Button medkit = BattleUIManager.Instance.transform.Find("itemManager/item_1").GetComponent<Button>();
        Assert.Equal("1", TextAt("itemManager/item_1/NumText"));
        medkit.onClick.Invoke();
        // The heal is 300 times 1 plus the item's AddFactor. For example, an AddFactor of 0.1 adds
        // (int)330.
        Assert.Equal(hp + (int)(300 * (1 + p.ItemData3.AddFactor)), (int)p.Hero_CurHP);
        Assert.Equal(p.Hero_CurHP + "/" + max, TextAt("HP/HPText"));
        Assert.Equal("0", TextAt("itemManager/item_1/NumText"));
        medkit.onClick.Invoke();
        Assert.Equal("Two medkits.", BuyBoardText());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ARocketFliesToTheSightAndBlastsWhatIsInItsRangeAndThenOffersMore()
    {
        Battle(1, () => ItemManager.instance.SetItemNum(401, 1), () =>
        {
            Prefab("actor/bullet/RP_projectile", typeof(Explosion));
            BuyBoard();
        });
        // The enemy in the sight, and one 7 to its side, within the rocket's range of 8.
        List<EnemyModel> enemies = HoldFirstWave(new Vector3(0, 1, 20), new Vector3(7, 1, 20));
        Button rocket = BattleUIManager.Instance.transform.Find("itemManager/item_3").GetComponent<Button>();
        Assert.Equal("1", TextAt("itemManager/item_3/NumText"));
        rocket.onClick.Invoke();
        Assert.Equal("0", TextAt("itemManager/item_3/NumText"));
        // No damage is done the moment of firing. The rocket is still in flight.
        Assert.Equal(100f, enemies[0].Enemy_CurrentHp);
        Engine.Run(0.6f);
        // After 0.6 s, both the target and the enemy 7 units to its side are at 0.
        Assert.Equal(0f, enemies[0].Enemy_CurrentHp);
        Assert.Equal(0f, enemies[1].Enemy_CurrentHp);
        rocket.onClick.Invoke();
        Assert.Equal("Three rockets.", BuyBoardText());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WeaponAndDroneSkillsStartRunForTheirDurationAndCoolDown()
    {
        PlayerData p = Battle(1, () =>
        {
            // 1106 and then 1207 are added and used. Drone 202 is stored with a 5 and made
            // current.
            GunDataManager.Instance.UseGun(GunDataManager.Instance.AddGun(1106, 1));
            GunDataManager.Instance.UseGun(GunDataManager.Instance.AddGun(1207, 1));
            SaveManager.Instance.SaveDroneData(202, 5);
            SaveManager.Instance.SaveCurDrone(202);
        }, () =>
        {
            Prefab("battleui/GunSkill", typeof(SkillRelease));
            Prefab("effect/SkillSplit", typeof(SkillSplit));
            Prefab("actor/bullet/SkillBullet", typeof(SkillBullet));
            Prefab("effect/SplitChainsEffect", typeof(SplitChainsEffect));
            Prefab("effect/SingleLightChain", typeof(SkillBullet));
            Prefab("battleui/DroneSkill", typeof(DroneSkill));
        });
        // The second enemy, at x = -15, stands outside the split shot's fan.
        List<EnemyModel> enemies = HoldFirstWave(new Vector3(0, 1, 20), new Vector3(-15, 1, 20));
        Transform root = BattleUIManager.Instance.transform;
        Button gunSkill = root.Find("GunSkill").GetComponent<Button>();

        // The split shot of 1106 fires its fans at the sight for 5 s after a 0.5 s wind-up: the
        // enemy in the sight falls, the one far to the side is out of the fan. Its 20 s cooldown
        // refuses a second release.
        gunSkill.onClick.Invoke();
        Assert.Equal(20f, vp_GlobalEventReturn<float>.Send(EventName.SKILL_CD));
        Engine.Run(3f);
        Assert.True(Exists("SkillSplit(Clone)"));
        Assert.Equal(0f, enemies[0].Enemy_CurrentHp);
        Assert.Equal(100f, enemies[1].Enemy_CurrentHp);
        // After 6 s in all, past the 0.5 s wind-up and 5 s run, the split effect is gone.
        Engine.Run(3f);
        Assert.False(Exists("SkillSplit(Clone)"));
        gunSkill.onClick.Invoke();
        Assert.False(Exists("SkillSplit(Clone)"));
        // 3 + 3 + 14.5 = 20.5 s have passed since the release, beyond the 20 s cooldown.
        Engine.Run(14.5f);
        Assert.True(vp_GlobalEventReturn<float>.Send(EventName.SKILL_CD) <= 0);

        // The chain lightning of the other weapon strikes the living enemy with a chain that goes
        // after the skill's 3 s, its releaser a second later; the split shot keeps its cooldown
        // across the switch.
        root.Find("ChangeButton").GetComponent<Button>().onClick.Invoke();
        gunSkill.onClick.Invoke();
        // The other weapon's skill has its own 25 s cooldown.
        Assert.Equal(25f, vp_GlobalEventReturn<float>.Send(EventName.SKILL_CD));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SplitChainsEffect>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SkillBullet>(), b => b.name == "SingleLightChain(Clone)");
        Assert.Equal(0f, enemies[1].Enemy_CurrentHp);
        Engine.Run(3.1f);
        Assert.False(Exists("SingleLightChain(Clone)"));
        Engine.Run(1f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<SplitChainsEffect>());

        // The drone's missile skill adds its damage for 5 s and then cools down for 30 s.
        Button droneSkill = root.Find("DroneSkill").GetComponent<Button>();
        Image droneProgress = root.Find("DroneSkill/item_progress").GetComponent<Image>();
        float power = p.HeroData1.hero_total_wpn;
        droneSkill.onClick.Invoke();
        // The drone skill adds 0.02 × 5 = 0.1 to the weapon bonus. For example, 0.3 becomes 0.4.
        Assert.Equal(power + 0.02f * 5, (float)p.HeroData1.hero_total_wpn, 4);
        Engine.Run(5.1f);
        Assert.Equal(power, (float)p.HeroData1.hero_total_wpn, 4);
        droneSkill.onClick.Invoke();
        Assert.Equal(power, (float)p.HeroData1.hero_total_wpn, 4);
        // 5.1 s into the 30 s cooldown, counted from the release, (30 - 5.1) / 30 ≈ 0.83 of the
        // bar is left.
        Assert.InRange(droneProgress.fillAmount, 0.8f, 0.85f);
        // 5.1 + 25 = 30.1 s passes the 30 s cooldown, so the bar is empty and the skill works
        // again.
        Engine.Run(25f);
        Assert.True(droneProgress.fillAmount <= 0);
        droneSkill.onClick.Invoke();
        Assert.Equal(power + 0.02f * 5, (float)p.HeroData1.hero_total_wpn, 4);
        Assert.Empty(Engine.Errors);
    }

    // Declines the revive the player is offered at death.
    private static void GiveUp()
    {
        // A frame lets the revive board be made. The frame after ButtonEnd lets the decline be
        // handled.
        Engine.Frame();
        GameObject.Find("ReBornPresent(Clone)").transform.Find("Board/PanelBg/ImageBg/ButtonEnd").GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
    }

    [Fact]
    public void EnemyFireTakesHpAndAtZeroThePlayerDiesAndTheBattleFails()
    {
        PlayerData p = Battle(1, null, () =>
        {
            Prefab("actor/enemy/enemy1001").transform.Find("Hand").gameObject.AddComponent<RightHand>();
            GameObject gun = Prefab("effect/ef_gunfire", typeof(Shooter));
            gun.transform.Find("Laser").gameObject.AddComponent<LaserOwer>();
            gun.transform.Find("Muzzle").gameObject.AddComponent<MuzzleFlashOwer>();
        });
        EnemyModel enemy = HoldFirstWave(new Vector3(0, 1, 20), new Vector3(10, 1, 20))[0];
        int max = p.HeroData1.hero_total_HP;
        // The expected hit is the enemy's weapon power minus the hero's defence, and never less
        // than 1.
        float hurt = Mathf.Max((float)enemy.WpnPower - (float)p.HeroData1.hero_total_def, 1);
        int hp = p.Hero_CurHP;
        // Enemy attacks are repeated until one lands, because single attacks can miss.
        while (p.Hero_CurHP == hp)
        {
            enemy.Attack();
        }
        // The HP taken is the floored plain hit or the floored critical one.
        Assert.Contains((float)(hp - p.Hero_CurHP), new[] { Mathf.Floor(hurt), Mathf.Floor(hurt * enemy.WeaponData.Crit_damage) });
        Assert.Equal(p.Hero_CurHP + "/" + max, TextAt("HP/HPText"));
        Assert.False(PlayerDataManager.GetInstance().m_IsGameOver);

        // The attacks go on until HP reaches 0, with a cap of 10000 tries.
        for (int i = 0; i < 10000 && p.Hero_CurHP > 0; i++)
        {
            enemy.Attack();
        }
        Assert.Equal(0, (int)p.Hero_CurHP);
        Assert.Equal("0/" + max, TextAt("HP/HPText"));
        Assert.True(PlayerDataManager.GetInstance().m_IsGameOver);
        Assert.Equal(GameDefine.E_GameState.E_Dead, PlayerDataManager.GetInstance().m_gameState);

        // The revive is declined: the adventure battle ends as a failure.
        GiveUp();
        Assert.False(Exists("ReBornPresent(Clone)"));
        Assert.Equal(1, SaveManager.loadFailNum());
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheEndOfABattleGoesToItsModesResult()
    {
        // Adventure: the level's last enemy falls, the victory board is raised and the win counted.
        Battle(1);
        Transform ui = EnemyBornManager.Instance.m_sceneUI.transform;
        GameObject board = ui.Find("Canvas/resultSucess/resultSucessImage").gameObject;
        board.SetActive(false);
        // Enemies are shot in the body at (0, 1, 20) until the board turns active, for at most 600
        // rounds of 0.1 s.
        for (int i = 0; i < 600 && !board.activeSelf; i++)
        {
            EnemyModel enemy = Enemies().Find(e => e.Enemy_CurrentHp > 0 && e.gameObject.activeInHierarchy);
            if (enemy != null)
            {
                enemy.transform.position = new Vector3(0, 1, 20);
                BattleUIManager.Instance.Fire();
            }
            Engine.Run(0.1f);
        }
        Assert.True(board.activeSelf);
        // The win is counted under SuccessNum, and no failure is stored.
        Assert.Equal(1, PlayerPrefs.GetInt("SuccessNum", 0));
        Assert.Equal(0, SaveManager.loadFailNum());
        Assert.False(ui.Find("Canvas/joyStickControl").gameObject.activeSelf);

        // Golden: the player falls and gives up; the golden board ends the battle.
        PlayerData p = Battle(1, () => SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].PassLevel(9, 3), null,
            () => GoldenStatic.GotoBattle(EN_MODETYPE.E_Golden1));
        Assert.Equal("PlayScene_golden1", Application.loadedLevelName);
        Fall(p);
        Assert.True(Exists("GoldenSuccess"));
        Assert.NotNull(GameObject.Find("GoldenSuccess").GetComponent<SucessBoardManager3>());
        Assert.Equal(0f, Time.timeScale);

        // Endless: the same end raises the endless board.
        p = Battle(1, null, null, () =>
        {
            GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
            Application.LoadLevel("loading");
        });
        // The endless board in the scene's UI is hidden first, so the fall must raise it.
        board = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess/resultSucessImage2").gameObject;
        board.SetActive(false);
        Fall(p);
        Assert.True(board.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // An enemy's blows take the player's HP to zero, and the player declines the revive.
    private static void Fall(PlayerData _player)
    {
        // Fall waits up to 10 s for an enemy to stand in as the source of the blows.
        Assert.True(Play.Until(() => Enemies().Count > 0, 10f));
        EnemyModel enemy = Enemies()[0];
        // Zero-value hand blows are sent until HP reaches 0, with a cap of 10000. The revive is
        // then declined.
        for (int i = 0; i < 10000 && _player.Hero_CurHP > 0; i++)
        {
            vp_TargetEvent<DamageInfo>.Send(_player.gameObject, EventName.DAMAGE, new DamageInfo(enemy, DamageInfo.DamageType.EnemyHand, enemy.transform, 0));
        }
        GiveUp();
    }
}
