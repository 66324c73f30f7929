/*
 * Turns a level's configured missions into display text, reads level rewards and checks completion
 * against GameStatistics. Each mission slot n has a type column and a parameter column in the
 * level table, looked up by the adventure id for the level number. isFinishMission compares the
 * matching statistic with the parameter, in most cases as an at-least threshold.
 */
using VP_Util;

public class MissionInfo
{
    public static string GetMissionInfo(int levelNum,int missionCount)
    {
        // missionCount 2 reads the columns "obj_2_type" and "obj_2_param".
        int missionType = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "obj_" + missionCount.ToString() +"_type");
        int missionValue = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "obj_" + missionCount.ToString() + "_param");
		return GetMissionText(missionType,missionValue);
    }

    /// <summary>
    /// Only the coin and exp mission types map to reward columns; any other awardType returns 0.
    /// </summary>
    public static float GetMissonAward(int levelNum, int awardType)
    {
        if (awardType == (int)MissionManager.EN_GlobalMissionType.Coin)
        {
            return level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId(levelNum), "reward_coin");
        }
        else if (awardType == (int)MissionManager.EN_GlobalMissionType.Exp)
        {
            return level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId(levelNum), "reward_exp"); 
        }
        return 0;
    }

    /// <summary>
    /// Most texts are a prefix text, the value and a suffix text. KillCombo with 20 builds text 503
    /// + "20" + text 504, since a whole float prints without decimals.
    /// </summary>
    static string GetMissionText(int missionType, float missionValue)
    {
        if (missionType == (int)MissionManager.EN_GlobalMissionType.KillAllEnemy)//击杀所有敌人
        {
            return ChooseTextHandle.getFontContent(502);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.KillCombo)//达到n连击
        {
            return ChooseTextHandle.getFontContent(503) + missionValue.ToString() + ChooseTextHandle.getFontContent(504);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.HitEnemyHead)//爆头n次
        {
            return ChooseTextHandle.getFontContent(505) + missionValue.ToString() + ChooseTextHandle.getFontContent(504);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.BreakCrate)//击破箱子数量达到n
        {
            return ChooseTextHandle.getFontContent(506) + missionValue.ToString() + ChooseTextHandle.getFontContent(507);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.GrenadeHitEnemyHead)//手雷爆头n次
        {
            return ChooseTextHandle.getFontContent(505) + missionValue.ToString() + ChooseTextHandle.getFontContent(508);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.SnipeHitEnemyHead)//狙击爆头n次
        {
            return ChooseTextHandle.getFontContent(505) + missionValue.ToString() + ChooseTextHandle.getFontContent(509);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.HPpercentage)//关卡结束时生命值大于等于n，范围0~100
        {
            return ChooseTextHandle.getFontContent(510) + missionValue.ToString() + ChooseTextHandle.getFontContent(511);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.PassLevel)
        {
            return ChooseTextHandle.getFontContent(512) + missionValue.ToString() + ChooseTextHandle.getFontContent(513);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.BuyGreanade)//禁止购买手雷
        {
            return ChooseTextHandle.getFontContent(514) + missionValue.ToString() + ChooseTextHandle.getFontContent(515);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.BuyHpItem)//禁止购买医药包
        {
            return ChooseTextHandle.getFontContent(516) + missionValue.ToString() + ChooseTextHandle.getFontContent(515);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.RPG)
        {
            return ChooseTextHandle.getFontContent(517) + missionValue.ToString() + ChooseTextHandle.getFontContent(515);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.HealHitEnemyHead)//补血包爆头n次
        {
            return ChooseTextHandle.getFontContent(505) + missionValue.ToString() + ChooseTextHandle.getFontContent(518);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.RPGHitEnemyHead)//RPG爆头n次
        {
            return ChooseTextHandle.getFontContent(505) + missionValue.ToString() + ChooseTextHandle.getFontContent(519);
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.OnlyWeapon)//使用指定武器
        {
            // Only the pistol, automatic and machine-gun values have texts. Any other value falls
            // through to the empty string at the end.
            if (missionValue == (int)PlayerData.PlayerWeaponType.Pistol)
            {
                return  ChooseTextHandle.getFontContent(521);
            }
            else if (missionValue == (int)PlayerData.PlayerWeaponType.Automatic)
            {
                return ChooseTextHandle.getFontContent(522);
            }
            else if (missionValue == (int)PlayerData.PlayerWeaponType.MachineGun)
            {
                return ChooseTextHandle.getFontContent(523);
            }
        }
        else if ( missionType == (int)MissionManager.EN_GlobalMissionType.MACHIGUNHitEnemyHead )//机枪爆头n次
        {
            return ChooseTextHandle.getFontContent(505) + missionValue.ToString() + ChooseTextHandle.getFontContent(520);
        }
        return string.Empty;
    }

    public static bool isFinishMission(int missionType, float missionValue)
    {
        // The player data is used only by the OnlyWeapon branch below.
        PlayerData playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA); ;
        if (missionType == (int)MissionManager.EN_GlobalMissionType.KillAllEnemy)
        {
            return GameStatistics.GetKillAllEnemy();
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.KillCombo)
        {
            // Branches whose threshold is not met fall through to the false at the end rather than
            // returning early.
            if (GameStatistics.GettMaxCommboCount() >= missionValue)
                return true;
        }
        else if(missionType == (int)MissionManager.EN_GlobalMissionType.BreakCrate)
        {
            if (GameStatistics.GetCrateCount() >= missionValue)
                return true;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.HitEnemyHead
            || missionType == (int)MissionManager.EN_GlobalMissionType.GrenadeHitEnemyHead
            || missionType == (int)MissionManager.EN_GlobalMissionType.SnipeHitEnemyHead
            || missionType == (int)MissionManager.EN_GlobalMissionType.HealHitEnemyHead
            || missionType == (int)MissionManager.EN_GlobalMissionType.RPGHitEnemyHead
            || missionType == (int)MissionManager.EN_GlobalMissionType.MACHIGUNHitEnemyHead)
        {
            // GetHitHeadCount picks the counter that matches this mission type.
            if (GameStatistics.GetHitHeadCount(missionType) >= missionValue)
                return true;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.HPpercentage)
        {
            if (GameStatistics.GetHpPercent() >= missionValue)
                return true;
        }    
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.PassLevel)
        {
            // A cost time of 0 never counts. With a limit of 120, a time of 95 passes and a time
            // of 130 fails.
            if (GameStatistics.GetCostTime() != 0 && GameStatistics.GetCostTime() <= missionValue)
                 return true;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.BuyGreanade)
        {
            // Passes when the grenade count reaches the parameter; the same pattern holds for the
            // health-item and RPG checks below.
            if (GameStatistics.GetGreanadeCount() >= missionValue)
                return true;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.BuyHpItem)
        {
            if (GameStatistics.GetHpItemCount() >= missionValue)
                return true;
        }
        else if ( missionType == (int)MissionManager.EN_GlobalMissionType.RPG )
        {
            if( GameStatistics.GetRPGCount() >= missionValue )
                return true;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.OnlyWeapon)
        {
            // Passes only if the weapon in use is the required type and that type's flag is still
            // set. A value of 2 reads flag index 1.
            if ((int)(playerData.WeaponData.wpn_type) == missionValue)
            {
                return GameStatistics.getIsOnlyWeapon()[(int)missionValue-1];
            }
        }
        // Unknown mission types, unmet thresholds and a wrong weapon all return false.
        return false;
    }
}
