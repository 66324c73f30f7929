// The player's money, weapons, items and equipment, kept through the saves.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

/// <summary>
/// Start, Obj, Shown and Opened are internal so UpgradeScreenTests can import them with using
/// static.
/// </summary>
public class PlayerDataTests
{
    /// <summary>
    /// The property reads GetInstance on every use rather than keeping a field, so after
    /// Play.Restart the tests see whatever instance the reset statics produce.
    /// </summary>
    private static PlayerDataManager Player
    {
        get { return PlayerDataManager.GetInstance(); }
    }

    // The program's start: the title scene runs the one-time data setup.
    internal static void Start()
    {
        // The 0.1 s run after loading gives frame-driven setup time to finish before any test
        // reads player data.
        Play.Load("TitleScene");
        Engine.Run(0.1f);
    }

    internal static ObjectInfo Obj(EN_ObjectType type, int id, int num)
    {
        ObjectInfo info = new ObjectInfo();
        info.objectType = type;
        info.objectId = id;
        info.objectNum = num;
        return info;
    }

    // True when a board the game opened shows this text.
    internal static bool Shown(string text)
    {
        // The match is on the exact whole string, against every live Text component in the scene,
        // not only those on a board.
        return System.Array.Exists(Object.FindObjectsOfType<Text>(), t => t.text == text);
    }

    internal static bool Opened(string board)
    {
        // Instantiated prefabs get "(Clone)" added to their name, so a board counts as opened
        // while a copy of its prefab exists.
        return System.Array.Exists(Object.FindObjectsOfType<Transform>(), t => t.name == board + "(Clone)");
    }

    [Fact]
    public void GrantedGoldDiamondsItemsAndWeaponsAreThereAfterARestart()
    {
        string dir = Play.Fresh();
        Start();
        AddObjectManager.Instance.AddObjectByObjectInfoList(new List<ObjectInfo>
        {
            Obj(EN_ObjectType.ObjectGold, 0, 500),
            Obj(EN_ObjectType.ObjectDiamond, 0, 50),
            Obj(EN_ObjectType.ObjectItem, 301, 3),
            Obj(EN_ObjectType.ObjectWeapen, 1106, 1),
        }, 1);

        Play.Restart(dir);
        Start();
        // The totals include what a new player starts with: 5500 is 500 gold over the 5000 start,
        // 150 is 50 diamonds over 100, and 4 guns counts 1106 along with the starting ones.
        Assert.Equal(5500, (int)Player.GoldMoney);
        Assert.Equal(150, (int)Player.Diamonds);
        Assert.Equal(3, ItemManager.instance.getItemNumById(301));
        Assert.Equal(4, GunDataManager.Instance.GetTotalGun());
        // A weapon granted this way starts at star 1.
        Assert.Equal(1, (int)GunDataManager.Instance.GetGunDataByWeaponID(1106).WeaponStar);
    }

    [Fact]
    public void APurchaseSpendsTheMoneyAndGrantsTheGoodsOrIsRefusedWhenTooLittle()
    {
        Play.Fresh();
        Start();
        // 10 diamonds for 1000 gold; 1000 gold for one weapon part.
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_SmallGold, "0", EN_PAYMENT.SDK);
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_GoldLotteryOnce, "0", EN_PAYMENT.SDK);
        // Trace: 100 − 10 = 90 diamonds; 5000 + 1000 − 1000 = 5000 gold; one part 301.
        Assert.Equal(90, (int)Player.Diamonds);
        Assert.Equal(5000, (int)Player.GoldMoney);
        Assert.Equal(1, ItemManager.instance.getItemNumById(301));

        // 600 diamonds, 9000 gold, and a pack paid in money that the SDK stand-in leaves unpaid.
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_BestPre, "0", EN_PAYMENT.SDK);
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_GoldLotteryTen, "0", EN_PAYMENT.SDK);
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_SmallDiamond, "0", EN_PAYMENT.SDK);
        // The run lets the boards open. The checks then show nothing granted by the refused buys
        // or the unpaid pack: money and part counts are unchanged and weapon 1205 is still
        // unowned.
        Engine.Run(0.5f);
        Assert.Equal(90, (int)Player.Diamonds);
        Assert.Equal(5000, (int)Player.GoldMoney);
        Assert.Equal(1, ItemManager.instance.getItemNumById(301));
        Assert.Equal(3, ItemManager.instance.getItemNumById(402));
        Assert.Null(GunDataManager.Instance.GetGunDataByWeaponID(1205));
        Assert.True(Opened("DiamondGiftBoard"));
        Assert.True(Opened("GoldGiftBoard"));
    }

    [Fact]
    public void EquipmentLevelsUpOnlyWhenMaterialsAndGoldSuffice()
    {
        string dir = Play.Fresh();
        Start();
        // eye refers to the slot-0 equipment object itself, so its level can be read after the
        // upgrade without fetching it again.
        EquipUIData eye = EquipDataManager.Instance.m_equipDatas[0];
        // Level 1 to 2: 200 gold and one alloy (302).
        Assert.False(EquipDataManager.Instance.GoldUpgrade(eye, 0));
        // The refusal shows font content 591 while no alloy is owned.
        Assert.True(Shown(ChooseTextHandle.getFontContent(591)));
        // Two alloys are granted: one for this level and one kept to show that the later refusal
        // takes none.
        AddObjectManager.Instance.AddObjectByObjectInfo(Obj(EN_ObjectType.ObjectItem, 302, 2), 1);
        Assert.True(EquipDataManager.Instance.GoldUpgrade(eye, 0));
        Assert.Equal(2, (int)eye.m_mainData.m_level);
        // 5000 − 200 = 4800 gold.
        Assert.Equal(4800, (int)Player.GoldMoney);
        Assert.Equal(1, ItemManager.instance.getItemNumById(302));

        // Level 2 to 3 costs 400 gold: with 300 left, nothing is spent.
        Player.MoneyChange(-4500);
        // 4800 − 4500 = 300 gold, short of 400, so GoldUpgrade returns false and keeps both the
        // gold and the alloy.
        Assert.False(EquipDataManager.Instance.GoldUpgrade(eye, 0));
        Assert.Equal(300, (int)Player.GoldMoney);
        Assert.Equal(1, ItemManager.instance.getItemNumById(302));
        Assert.True(Opened("GoldGiftBoard"));

        Play.Restart(dir);
        Start();
        // After the restart, slot 0 holds equip ID 20102 and its level reloads as 2.
        Assert.Equal(20102, (int)Player.P_playerData.m_equipID[0]);
        Assert.Equal(2, (int)EquipDataManager.Instance.m_equipDatas[0].m_mainData.m_level);
    }
}
