/*
 * Keeps game-wide state in static fields that scenes read and write directly: navigation flags,
 * activity switches, sound settings, and player values held in ObscuredInt and ObscuredFloat from
 * the CodeStage anti-cheat library. Instance lazily creates one object, which carries only jaro
 * and Init. The drop and experience helpers scale a base amount by their ratios and round down.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GlobalData
{
    public static bool m_firtloading = true;
    public AndroidJavaObject jaro;

    private static GlobalData m_instance;

    public static string PayPlatform = string.Empty;

    public static bool m_isAttenderShow;

    public static string m_lastversion = string.Empty;

    //********************************info get
    //是否刚从战斗回到主界面
    public static bool m_isExitFormBattle = false;

    //从哪个界面回来 0：默认 1：从选关界面 2：从强化战机界面 3：战斗结束回来 4 从帮助界面回来 5 从武器系统 进来
    public static int m_ExitToFrom = 0;

    public static bool m_exitToEquip;
    public static bool m_exitToWeapon;
    public static bool m_exitToShop;
    /// <summary>
    /// Read from ObscuredPrefs once, when the class's static fields are initialized. Later pref
    /// changes don't reach it unless it is assigned again.
    /// </summary>
    public static bool m_haveNewFrag =ObscuredPrefs.GetBool( "have_new_frag", false);

    //是否是新手 指引副本流程不显示结算界面
    public static bool m_isNewPlayer = false;

    //兑换小界面是否弹过
    public static bool m_weaponExchangePop = true;

    //是否打开集“相切”换活动
    public static bool m_collectionActivityIsOpen = false;

    //是否打开转盘活动
    public static bool m_turnActivityIsOpen = false;

    //是否打开腾讯王卡活动
    public static bool m_qqActivityIsOpen = false;

    //战斗无人机界面是否显示
    public static bool m_showDroneBoard = false;

    //战斗连抽界面是否弹过
    public static bool m_diamondBoardNoDelay = false;

    //战斗成功没有战斗界面是否弹出弹窗
    public static bool m_goldBoardNoDelay = false;

    //神秘商店活动是否打开
    public static bool m_catDogIsOpen = false;

    //神秘商店开始时间
    public static DateTime m_catDogStartTime;

    //神秘商店结束时间
    public static DateTime m_catDogEndTime;

    //是否在游戏中 播放本地音乐使用
    public static bool m_inGame = true;

    //是否在国王跑酷界面
    public static bool isKingRun;

    /// <summary>
    /// 玩家等级
    /// </summary>
    public static ObscuredInt m_playerLevel = 1;

    /// <summary>
    /// 基地HP
    /// </summary>
    public static ObscuredInt m_playerHp = 100;

    /// <summary>
    /// 玩家金币
    /// </summary>
    public static ObscuredInt m_goldNum = 100;

    /// <summary>
    /// Scales drop counts in GetDropCount. The default of 1 leaves counts unchanged.
    /// </summary>
    public static ObscuredFloat m_dropRatio = 1;

    /// <summary>
    /// 经验倍率 
    /// </summary>
    public static ObscuredFloat m_expRatio = 1.0f;

    //首次登陆  发放奖励
    public static bool m_firstLogin = true;

    //记录总的战斗失败次数
    public static int m_totalBattleFaile = 0;
	
	#region 游戏设置
    /// <summary>
    /// 是否关闭音效
    /// </summary>
    private static bool m_isCloseEffect = false;
    public static bool isCloseEffect
    {
        get { return GlobalData.m_isCloseEffect; }
        set { GlobalData.m_isCloseEffect = value; }
    }

    /// <summary>
    /// 是否静音
    /// </summary>
    private static bool m_isCloseMusic = false;
    public static bool isCloseMusic
    {
        get { return GlobalData.m_isCloseMusic; }
        set { GlobalData.m_isCloseMusic = value; }
    }
	#endregion
	

	private static ObscuredInt m_settleTime;
    public static GlobalData Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new GlobalData();
            return m_instance;
        }
    }

    public void Init()
    {
        // Only resets m_firtloading. Every other field keeps its value.
        m_firtloading = true;
    }

    public static ObscuredInt GetDropCount(int count)
    {
        // Multiplies, then rounds down: 7 with a ratio of 1.5 gives 10.5, so 10 drops. Negative
        // products round toward negative infinity, so -2.5 becomes -3.
        return (ObscuredInt)(Mathf.Floor(count * m_dropRatio));
    }

    public static ObscuredInt SettleTime
    {
        get { return m_settleTime; }
        set { m_settleTime = value; }
    }
    
    public static ObscuredFloat GetExpCount(ObscuredFloat exp)
    {
        // Uses the same rounding for experience: 33.7 at the default ratio of 1 gives 33.
        return Mathf.Floor(exp * m_expRatio);
    }
}
