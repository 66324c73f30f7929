// The battle world: enemies, spawning, bosses, cannons, cover, pickups, balloons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts a real battle through Battle, drives it with Engine.Run, Play.Until and Fire,
/// and ends by asserting that Engine.Errors stayed empty.
/// </summary>
public class BattleWorldTests
{
    /// <summary>
    /// Places the child at local (x, 0, z) on the given layer; passing false to SetParent keeps
    /// that offset relative to the parent rather than keeping a world position.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x = 0, float z = 0, int layer = 0)
    {
        GameObject c = new GameObject(name);
        c.layer = layer;
        c.transform.SetParent(parent.transform, false);
        c.transform.localPosition = new Vector3(x, 0, z);
        return c;
    }

    // The art the battle loads: the enemy models (a body and a head with the parts the scripts
    // look for), the gunfire effect, balloons and ticket effects.
    static void Prefabs()
    {
        foreach (string id in new[] { "1001", "1002", "1003", "1004", "1005" })
        {
            // The components go onto the loaded objects themselves, and the head sits one unit
            // above the body, both on the Enemy layer so shots can tell enemy parts from the
            // player's body on the Police layer.
            GameObject e = Resources.Load<GameObject>("actor/enemy/enemy" + id);
            e.AddComponent<EnemyModel>();
            e.AddComponent<BehaviorDesigner.Runtime.BehaviorTree>();
            e.AddComponent<NavMeshAgent>();
            GameObject body = Child(e, "body", 0, 0, Layers.Enemy);
            body.AddComponent<Animator>();
            body.AddComponent<Collider>();
            body.AddComponent<BodyPoint>();
            body.AddComponent<MeshRenderer>();
            Child(body, "hand").AddComponent<RightHand>();
            GameObject head = Child(e, "head", 0, 0, Layers.Enemy);
            head.transform.localPosition = new Vector3(0, 1, 0);
            head.AddComponent<Collider>();
            head.AddComponent<HitPoint>();
        }
        GameObject fire = Resources.Load<GameObject>("effect/ef_gunfire");
        fire.AddComponent<Shooter>();
        Child(fire, "laser").AddComponent<LaserOwer>();
        Child(fire, "flash").AddComponent<MuzzleFlashOwer>();
        // The Balloons helper later finds these by name prefix, so the three names here are the
        // prefixes the tests look up.
        foreach (string b in new[] { "NormalBallon", "CatBallon", "DogBallon" })
        {
            GameObject ball = Resources.Load<GameObject>("actor/ballon/" + b);
            ball.AddComponent<Balloon>();
            ball.AddComponent<BallonDamage>();
            ball.AddComponent<Collider>();
        }
        Resources.Load<GameObject>("effect/TicketEffect3D").AddComponent<TicketEffectIn3D>();
        Resources.Load<GameObject>("effect/TicketEffect2D").AddComponent<TicketEffectIn2D>();
    }

    /// <summary>
    /// Set by the SceneLoaded handler for each PlayScene_ scene; Battle reads its PlayerData only
    /// after EnemyBornManager exists, by which point the play scene has been built.
    /// </summary>
    static GameObject s_root;

    // Starts a battle as the lobby does; the scene holds the player's body, the spawn and attack
    // points 1 and 2 (40 and 30 ahead, x 0 and 6) and what the test adds.
    static PlayerData Battle(EN_MODETYPE mode, int level, Action<GameObject> scene = null)
    {
        Play.Fresh();
        // The handler must be set before Play.Load, because Prefabs runs inside it while
        // TitleScene is built.
        Engine.SceneLoaded = name =>
        {
            // Set up while a scene is built, so the stand-in takes them for the prefabs' own.
            if (name == "TitleScene")
            {
                Prefabs();
            }
            GameObject root = SceneTable.Build(name);
            // Menu and loading scenes only get built; the player's body, the points and the test's
            // setup belong to play scenes alone.
            if (!name.StartsWith("PlayScene_"))
            {
                return;
            }
            s_root = root;
            Child(root, "body", 0, 0, Layers.Police).AddComponent<Collider>();
            // For i = 1 the points are at x 0 (spawn z 40, attack z 30), for i = 2 at x 6; they
            // are root-level objects, so GameObject.Find inside the scene callback can reach them.
            for (int i = 1; i <= 2; i++)
            {
                new GameObject("spawn_" + i).transform.position = new Vector3(6 * i - 6, 0, 40);
                new GameObject("attack_" + i).transform.position = new Vector3(6 * i - 6, 0, 30);
            }
            // The test's setup runs after the points exist, so it can move them, as the cannon
            // test moves attack_2.
            if (scene != null)
            {
                scene(root);
            }
        };
        Play.Load("TitleScene");
        Program.Click("TitleScene");
        Assert.True(Play.Until(() => Application.loadedLevelName == "MenuScene", 30f));
        // Level and mode must be set on GlobalLevelData before the loading scene starts the
        // battle; the battle counts as started once EnemyBornManager.Instance appears.
        GlobalLevelData.Instance.levelNum = level;
        GlobalLevelData.Instance.SetModeType(mode);
        Application.LoadLevel("loading");
        Assert.True(Play.Until(() => EnemyBornManager.Instance != null, 20f));
        return s_root.GetComponent<PlayerData>();
    }

    // The player's shot, from the sight at the point, straight ahead or at the target.
    static void Fire(float x, float z, int times = 1, Transform target = null)
    {
        // A throwaway sight: it fires, is destroyed, and one frame runs so hits and deaths take
        // effect before the caller checks them.
        Shoot gun = new GameObject("sight").AddComponent<Shoot>();
        gun.transform.position = new Vector3(x, 0, z);
        if (target != null)
        {
            // Close in front of the target, so no other target stands in the way.
            gun.transform.position = target.position + new Vector3(0, 0, 0.9f);
            gun.transform.LookAt(target);
        }
        for (int i = 0; i < times; i++)
        {
            gun.Fire();
        }
        UnityEngine.Object.Destroy(gun.gameObject);
        Engine.Frame();
    }

    static List<EnemyModel> Enemies()
    {
        List<EnemyModel> list = new List<EnemyModel>();
        // GetComponent yields null for an active enemy without an EnemyModel, so such an entry
        // would appear in the list as null.
        foreach (Transform t in EnemyBornManager.Instance.GetActiveEnemys())
        {
            list.Add(t.GetComponent<EnemyModel>());
        }
        return list;
    }

    // Whether a live object of that name is in the scene (GameObject.Find would make one).
    static bool Live(string name)
    {
        // FindObjectsOfType skips inactive objects, so a deactivated effect counts as gone here.
        return Array.Exists(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name);
    }

    static BallonDamage[] Balloons(string name)
    {
        // A prefix match so instance names with suffixes still count; inactive, burst balloons are
        // left out.
        return Array.FindAll(UnityEngine.Object.FindObjectsOfType<BallonDamage>(), b => b.name.StartsWith(name) && b.gameObject.activeInHierarchy);
    }

    static SceneItem[] Items()
    {
        return UnityEngine.Object.FindObjectsOfType<SceneItem>();
    }

    static int Dropped(int id)
    {
        // The DropItemDataManger's recorded count for that item id; for 99999 the tests match it
        // against the gold balance.
        return DropItemDataManger.Instance.GetDropRealItemNumByType(id);
    }

    [Fact]
    public void EnemiesComeAsTheLevelSaysWalkToTheirPointsShootThePlayerAndDieForTheirDrops()
    {
        PlayerData player = Battle(EN_MODETYPE.E_Adventure, 1);
        int hp = player.Hero_CurHP;
        int gold = PlayerDataManager.GetInstance().GoldMoney;
        // Level 1's first wave is two enemies of id 1001, each with 100 health and speed 3.
        Assert.True(Play.Until(() => Enemies().Count == 2, 10f));
        foreach (EnemyModel e in Enemies())
        {
            Assert.Equal("1001", e.enemy_ID);
            Assert.Equal(100f, e.enemy_HP);
            Assert.Equal(3f, e.Enemy_speed);
        }
        // Spawn z 40 to attack z 30 is 10 units, about 3.3 seconds at speed 3, so after 4 seconds
        // both stand on attack point 1.
        Engine.Run(4f);
        Assert.All(Enemies(), e => Assert.Equal(new Vector3(0, 0, 30), e.transform.position));
        Assert.True(Play.Until(() => player.Hero_CurHP < hp, 10f));

        // Fires straight ahead from (0, 0, 6) on every poll until the whole wave is dead.
        Assert.True(Play.Until(() => { Fire(0, 6); return Enemies().Count == 0; }, 5f));
        Assert.Equal(2, GameStatistics.GetKillEnemyCount());
        int gunmanGold = Dropped(99999);
        // Gold comes in tens; with two gunmen, tens of gold plus item 301 add up to at most two
        // drops, e.g. 10 gold and one 301.
        Assert.True(gunmanGold % 10 == 0 && gunmanGold / 10 + Dropped(301) <= 2);
        // The gold balance grows by exactly the tally recorded under 99999.
        Assert.Equal(gold + gunmanGold, (int)PlayerDataManager.GetInstance().GoldMoney);

        // The second wave: a machine gunner, who always drops 20 gold or item 302.
        bool won = false;
        // Registered before the second wave, since its death is what ends the level with success.
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMESUCESS_MODE, e => won = true);
        Assert.True(Play.Until(() => Enemies().Count == 1, 10f));
        EnemyModel gunner = Enemies()[0];
        Assert.Equal("1002", gunner.enemy_ID);
        // The gunner spawns at (6, 0, 40) and walks the same 10 units to attack point 2.
        Engine.Run(5f);
        Assert.Equal(new Vector3(6, 0, 30), gunner.transform.position);
        Assert.True(Play.Until(() => { Fire(6, 6); return won; }, 5f));
        // The exclusive or demands exactly one of the two drops, never both or neither.
        Assert.True(Dropped(99999) - gunmanGold == 20 ^ Dropped(302) == 1);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BossStormWarnsThenHurtsThePlayerForItsDurationAndItsHealthGuideStartsBelowHalf()
    {
        PlayerData player = Battle(EN_MODETYPE.E_Adventure, 4);
        List<float> storm = new List<float>();
        // Only ZombieStorm damage is timed, so ordinary boss fire doesn't count toward the storm's
        // hits.
        vp_TargetEvent<DamageInfo>.Register(player.gameObject, EventName.DAMAGE, d =>
        {
            if (d.Type == DamageInfo.DamageType.ZombieStorm) storm.Add(Time.time);
        });
        Assert.True(Play.Until(() => Enemies().Count == 1, 10f));
        EnemyModel boss = Enemies()[0];
        Assert.Equal("1004", boss.enemy_ID);
        // The boss bar shows the boss's name and health.
        Transform bar = BattleUIManager.Instance.transform.Find("BossUI");
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal("Shield King", bar.Find("BossName").GetComponent<Text>().text);
        Assert.Equal(1f, bar.Find("BossHp").GetComponent<Image>().fillAmount);
        Assert.True(Play.Until(() => Live("ef_Skill_warnning(Clone)"), 30f));
        float warned = Time.time;
        int hp = player.Hero_CurHP;
        // Nothing lands in the first 1.4 seconds after the warning; the first hit comes 1.5 to 1.6
        // seconds after it, and by 4.4 seconds the warning is gone after 121 hits.
        Engine.Run(1.4f);
        Assert.Empty(storm);
        Engine.Run(3f);
        Assert.False(Live("ef_Skill_warnning(Clone)"));
        Assert.Equal(121, storm.Count);
        Assert.InRange(storm[0] - warned, 1.5f, 1.6f);
        // Each storm hit costs at least one health point.
        Assert.True(player.Hero_CurHP <= hp - storm.Count);

        // Below half its health the boss sends its guide (levelGuide).
        int guided = 0;
        // Counts GUIDE_START only for guide 56, so other guides can't pass the check.
        vp_GlobalEvent<int>.Register("GUIDE_START", id => guided += id == 56 ? 1 : 0);
        // Shoots up to 300 times until the boss drops below 1000 health, checking before every
        // shot that the guide hasn't started yet.
        for (int i = 0; i < 300 && boss.Enemy_CurrentHp >= 1000; i++)
        {
            Assert.Equal(0, guided);
            Fire(0, 6);
        }
        Engine.Frame();
        Assert.True(guided > 0);
        Assert.Equal(56, GuideManager.Instance().GetCurrentID());
        Assert.InRange(bar.Find("BossHp").GetComponent<Image>().fillAmount, 0.4f, 0.5f);
        // Once finished, the guide does not start again.
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 56);
        Engine.Run(0.5f);
        Assert.Equal(0, GuideManager.Instance().GetCurrentID());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ADeadEnemysModelGoesBackToThePoolWhenItDisappearsAndTheNextSpawnTakesItUp()
    {
        // Level 2: two gunmen and a machine gunner, then two gunmen.
        Battle(EN_MODETYPE.E_Adventure, 2);
        Assert.True(Play.Until(() => Enemies().Count == 1, 10f));
        EnemyModel first = Enemies()[0];
        // Shoots from 0.9 in front of that enemy so the shot meets it and no one else.
        Assert.True(Play.Until(() => { Fire(0, 0, 1, first.transform); return first.Enemy_CurrentHp <= 0; }, 5f));
        // About 4 seconds after death the model is parked at (-255, -255, -255), out of the field.
        Engine.Run(4.1f);
        Assert.Equal(Vector3.one * -255, first.transform.position);
        // The model count before the next wave, to show that wave reuses models rather than adding
        // any.
        int models = UnityEngine.Object.FindObjectsOfType<EnemyModel>().Length;
        Assert.True(Play.Until(() =>
        {
            Fire(0, 0, 1, Enemies().Find(e => e.Wave == 1).transform);
            return Enemies().Exists(e => e.Wave == 2);
        }, 10f));
        // The first wave-2 enemy is the very object that died, back at its full 100 health.
        Assert.Same(first, Enemies().Find(e => e.Wave == 2));
        Assert.Equal(100f, first.Enemy_CurrentHp);
        Assert.Equal(models, UnityEngine.Object.FindObjectsOfType<EnemyModel>().Length);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CannonSweepsLocksOnTheNearestEnemyInItsWedgeAndFiresOnCommand()
    {
        Cannon cannon = null;
        Battle(EN_MODETYPE.E_Adventure, 2, root =>
        {
            // Moves the machine gunner's point to (-8, 0, 15): about 12.8 units from the cannon
            // against 25 for the gunmen, yet outside the straight-ahead wedge.
            GameObject.Find("attack_2").transform.position = new Vector3(-8, 0, 15);
            GameObject c = new GameObject("cannon");
            // The cannon is built inactive and switched on only after its turret, hand and scan
            // limits exist.
            c.SetActive(false);
            c.layer = Layers.Police;
            c.transform.position = new Vector3(0, 0, 5);
            c.transform.rotation = Quaternion.Euler(0, 180, 0);
            GameObject up = Child(Child(c, "m010_cannon"), "up");
            up.transform.localRotation = Quaternion.Euler(-80, 180, 0);
            Child(up, "hand").AddComponent<RightHand>();
            cannon = c.AddComponent<Cannon>();
            cannon.m_ScanLimitLF = new Vector3(150, 210, 0);
            c.SetActive(true);
        });
        Transform turret = cannon.transform.Find("m010_cannon/up");
        Assert.True(Play.Until(() => Enemies().Count == 3, 10f));
        EnemyModel gunner = Enemies().Find(e => e.enemy_ID == "1002");
        Engine.Run(12f);
        Assert.Equal(new Vector3(-8, 0, 15), gunner.transform.position);

        // Straight ahead the gunmen are in the wedge, but the nearest, the machine gunner, is not.
        cannon.ChangeCannonState(GameDefine.CannonState.S_Scan);
        // One scan step turns the turret about one degree from its starting yaw of 180.
        Assert.InRange(turret.localEulerAngles.y, 180.9f, 181.1f);
        Assert.Null(cannon.m_scanTarget);
        // Keeps stepping the scan, at most 200 times, until some target is picked up.
        for (int i = 0; i < 200 && cannon.m_scanTarget == null; i++)
        {
            cannon.ChangeCannonState(GameDefine.CannonState.S_Scan);
        }
        Assert.Same(gunner.transform, cannon.m_scanTarget);
        // Once locked, a scan step no longer changes the yaw.
        cannon.ChangeCannonState(GameDefine.CannonState.S_Lock);
        float yaw = turret.localEulerAngles.y;
        cannon.ChangeCannonState(GameDefine.CannonState.S_Scan);
        Assert.Equal(yaw, turret.localEulerAngles.y);
        cannon.ChangeCannonState(GameDefine.CannonState.S_Aim);
        // Aim points the turret's down axis at the gunner; a dot of 0.9998 allows about 1.1
        // degrees of error.
        Assert.InRange(Vector3.Dot((turret.rotation * Vector3.down).normalized, (gunner.transform.position - turret.position).normalized), 0.9998f, 1.0001f);
        Assert.Equal(120f, gunner.Enemy_CurrentHp);
        // One shot takes the gunner from 120 health to somewhere between 1 and 119.
        cannon.ChangeCannonState(GameDefine.CannonState.S_Fire);
        Assert.InRange(gunner.Enemy_CurrentHp, 1f, 119f);
        Assert.Empty(Engine.Errors);
    }

    // A cover of the scene: its pieces (breaking the first hides the second) and its effect.
    static BlindageDamage Cover(string side, float x, float z)
    {
        // The cover sits under a new root named by side, with break_1 at local x 0 and break_2 at
        // x 2, both scaled 2 by 2.
        GameObject cover = Child(new GameObject(side), side + "_1", x, z);
        cover.AddComponent<BlindageHP>();
        Child(cover, "ef_yanti_posui").AddComponent<ParticleSystem>();
        BlindageDamage first = null;
        foreach (string piece in new[] { "break_1", "break_2" })
        {
            GameObject p = Child(cover, piece, piece == "break_1" ? 0 : 2);
            p.transform.localScale = new Vector3(2, 2, 1);
            p.AddComponent<Collider>();
            // The ?? skips the second AddComponent, so only break_1 gets BlindageDamage, and that
            // is what is returned.
            first = first ?? p.AddComponent<BlindageDamage>();
        }
        return first;
    }

    [Fact]
    public void CoverLosesHealthWhenHitAndBreaksAtZero()
    {
        BlindageDamage enemyCover = null, playerCover = null;
        PlayerData player = Battle(EN_MODETYPE.E_Adventure, 1, root =>
        {
            // The enemy cover at z 28 stands 2 units in front of the attack points at z 30,
            // between the enemies and the player.
            enemyCover = Cover("blindage", 0, 28);
            playerCover = Cover("barrier", -6, 20);
        });
        // The enemies shoot from behind their cover, which stops their bullets and stays whole.
        int hp = player.Hero_CurHP;
        Engine.Run(12f);
        Assert.Equal(hp, (int)player.Hero_CurHP);
        Assert.Equal(500f, enemyCover.MaxHp);
        Assert.Equal(500f, enemyCover.CurrentHp);
        // The player's bullets do not hurt the player's own cover.
        Fire(-6, 6, 3);
        Assert.Equal(500f, playerCover.CurrentHp);

        Fire(0, 6);
        Assert.InRange(enemyCover.CurrentHp, 1f, 499f);
        ParticleSystem effect = enemyCover.transform.parent.Find("ef_yanti_posui").GetComponent<ParticleSystem>();
        Assert.False(effect.isPlaying);
        // Up to 100 more shots, stopping as soon as break_1 deactivates.
        for (int i = 0; i < 100 && enemyCover.gameObject.activeSelf; i++)
        {
            Fire(0, 6);
        }
        Assert.Equal(0f, enemyCover.CurrentHp);
        Assert.False(enemyCover.gameObject.activeSelf);
        Assert.False(enemyCover.transform.parent.Find("break_2").gameObject.activeSelf);
        Assert.True(effect.isPlaying);
        Assert.Equal(13, GuideManager.Instance().GetCurrentID());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PickupsAppearOneAtATimeBetweenCoverPointsAndCollectingOneGrantsIt()
    {
        PlayerData player = Battle(EN_MODETYPE.E_Adventure, 1, root =>
        {
            // Adds the CoversManager only when the scene lacks one, so there are never two.
            if (root.GetComponent<CoversManager>() == null)
            {
                root.AddComponent<CoversManager>();
            }
            GameObject covers = new GameObject("covers");
            // Two cover points at x 10 and 14; the pickup appears at their midpoint, (12, 0, 5).
            Child(covers, "cover_1", 10, 5);
            Child(covers, "cover_2", 14, 5);
        });
        // The level's renew range is 10 to 20 seconds; its items 402, 403 and 401.
        int[] ids = { 401, 402, 403 };
        // The baseline for the three item ids, summed so it doesn't matter which of them drops.
        int owned = Array.ConvertAll(ids, ItemManager.instance.getItemNumById).Sum();
        float start = Time.time;
        Assert.True(Play.Until(() => Items().Length > 0, 10f));
        // The first pickup comes within the 10 to 20 second range, with 0.1 seconds of slack for
        // frame steps.
        Assert.InRange(Time.time - start, 10f, 20.1f);
        SceneItem item = Items()[0];
        Assert.Equal(new Vector3(12, 0, 5), item.transform.position);
        Engine.Run(5f);
        // Five seconds on there is still only one pickup: a new one waits until this one is taken.
        Assert.Single(Items());

        // Sends the player to the pickup by setting its target and raising AGENTMOVE; Unity's null
        // check turns true once the pickup is destroyed.
        player.m_TargetPos = item.transform.position;
        vp_GlobalEvent.Send(EventName.AGENTMOVE);
        Assert.True(Play.Until(() => item == null, 10f));
        start = Time.time;
        // Exactly one drop is recorded and one item is added; the next pickup's timer starts from
        // the moment of collection.
        Assert.Equal(1, Array.ConvertAll(ids, Dropped).Sum());
        Assert.Equal(owned + 1, Array.ConvertAll(ids, ItemManager.instance.getItemNumById).Sum());
        Assert.True(Play.Until(() => Items().Length > 0, 10f));
        Assert.InRange(Time.time - start, 10f, 20.1f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BalloonsAndTicketsTakeHitsBurstAndGrantTheirRewards()
    {
        Battle(EN_MODETYPE.E_Golden5, 1, root =>
        {
            if (root.GetComponent<BalloonController>() == null)
            {
                root.AddComponent<BalloonController>();
            }
        });
        // The flag is on before any shot, so the ticket check at the end runs with the collection
        // activity open.
        GlobalData.m_collectionActivityIsOpen = true;
        Assert.True(Play.Until(() => Balloons("NormalBallon").Length > 0, 10f));
        // The front one: a shot from in front reaches it before any balloon behind it.
        BallonDamage ball = Balloons("NormalBallon").OrderByDescending(b => b.transform.position.z).First();
        float y = ball.transform.position.y;
        Engine.Run(0.5f);
        // Balloons rise: half a second later it stands higher than before.
        Assert.True(ball.transform.position.y > y);
        Fire(ball.transform.position.x, 7, 1, ball.transform);
        Assert.False(ball.gameObject.activeSelf);
        int gold = Dropped(99999);
        // A normal balloon gives 7 to 13 gold.
        Assert.InRange(gold, 7, 13);

        int score = 0;
        vp_GlobalEvent<int>.Register(EventName.CATDOG_SCORE, n => score += n);
        Assert.True(Play.Until(() => Balloons("CatBallon").Length > 0, 10f));
        Transform cat = Balloons("CatBallon")[0].transform;
        Fire(cat.position.x, 7, 1, cat);
        Assert.True(score >= 5);
        // At least the cat's own gold: its explosion may burst a balloon beside it too.
        Assert.True(Dropped(99999) - gold >= 17);

        int tickets = 0;
        // Sums the amounts carried by each collected-drop event to count the tickets the player
        // collects.
        vp_GlobalEvent<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>.Register(EventName.COLLECTDROPITEM, n => tickets += n);
        // Fires straight ahead until an enemy dies; the kill drops one ticket, 7001, which shows
        // as one collected two seconds later.
        Assert.True(Play.Until(() => { Fire(0, 6); return GameStatistics.GetKillEnemyCount() > 0; }, 20f));
        Assert.Equal(1, Dropped(7001));
        Engine.Run(2f);
        Assert.Equal(1, tickets);
        Assert.Empty(Engine.Errors);
    }
}
