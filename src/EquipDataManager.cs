/*
 * Keeps the state of the five equipment slots as EquipUIData objects in a lazily created
 * singleton, and runs every upgrade path through them. The constructor builds one entry per slot
 * in the fixed order EYE, ARMOR, BDU, SHOES, GLOVE. That array position is the slot index used by
 * the other methods and by the player's equip arrays. Init copies saved levels into the entries.
 * Each upgrade method first changes the EquipUIData, then writes the level gain to player data,
 * bumps save counters and statistics, and sends FIGHTNUMCHANGE so fight power is recalculated.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;
using boxing;

public class EquipDataManager
{
	public enum EN_EquipType
	{
		/// <summary>
		/// These ids are passed to the EquipUIData constructor, and the constructor places them in
		/// value order, so a slot's array index is its value minus 201.
		/// </summary>
		EYE = 201,
		ARMOR = 202,
		BDU = 203,
		SHOES = 204,
		GLOVE = 205,
	}
	
	public enum EN_EquipOtherType
	{
		CRIT,
		WPN_RELOAD_SPEED,
		COOL,
		HERO_SPEED,
		ITEM_POWER,
	}
	
	/// <summary>
	/// Created on first read of Instance, using double-checked locking on lockHelper, so concurrent
	/// first reads still create only one manager.
	/// </summary>
	private static EquipDataManager m_instance;
	
	private static readonly object lockHelper = new object();
	
	public static EquipDataManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				lock (lockHelper)
				{
					if (m_instance == null)
					{
						m_instance = new EquipDataManager();
					}
				}
			}
			
			return m_instance;
		}
	}
	
	/// <summary>
	/// Index 0..4 is the slot position. Init indexes this array with the positions of the player's
	/// m_equipID, so that array must not be longer than five.
	/// </summary>
	public EquipUIData[] m_equipDatas;

	public EquipDataManager()
	{

		m_equipDatas = new EquipUIData[5];
		int i = 0;
		int j = 0;
		
		for (i = 0;i < 5;i++)
		{
			j = 0;
			// Maps position to type id; for example, i = 2 gives 203 (BDU).
			switch (i)
			{
			case 0:
				j = (int)EN_EquipType.EYE;
				break;
			case 1:
				j = (int)EN_EquipType.ARMOR;
				break;
			case 2:
				j = (int)EN_EquipType.BDU;
				break;
			case 3:
				j = (int)EN_EquipType.SHOES;
				break;
			case 4:
				j = (int)EN_EquipType.GLOVE;
				break;
			}
			m_equipDatas[i] = new EquipUIData(j);
		}
		
		for (i = 0;i < m_equipDatas.Length;i++)
		{
			// Done in a second pass after all five entries exist; it picks the info row that
			// matches the level already stored in m_mainData.
			m_equipDatas[i].m_nowData = m_equipDatas[i].GetEquipInfoById(m_equipDatas[i].GetEquipIndexByLevel((int)m_equipDatas[i].m_mainData.m_level));
		}
	}
	
	/**
	 * 根据用户数据 初始化装备
	 *
	 **/
	public void Init()
	{
		// Each saved id keeps the level in its last two digits, so 20315 % 100 gives level 15.
		int _equipLevel = 1;
		
		for (int i = 0; i < PlayerDataManager.GetInstance().P_playerData.m_equipID.Length; i++)
		{
			_equipLevel = (int)PlayerDataManager.GetInstance().P_playerData.m_equipID[i];
			_equipLevel = _equipLevel % 100;
			
			// The level is written before SetEquipMaxState and SetUpData run, so both see the
			// saved level.
			this.m_equipDatas[i].m_mainData.m_level = (ObscuredInt)_equipLevel;
			this.m_equipDatas[i].SetEquipMaxState();
			this.m_equipDatas[i].SetUpData();
		}
	}
	
	public void OnceUpgradeAllMax()
	{
		for (int i = 0;i < this.m_equipDatas.Length;i++)
		{
			EquipUIData _data = this.m_equipDatas[i];
			// The old level is captured before OnceMaxLevel, so the gain written to player data is
			// the max level minus it; for example, 12 to 40 writes 28.
			int _nowLevel = (int)_data.m_nowData.m_level;
			_data.OnceMaxLevel();
			//装备部分  升级成功后 写入本地
			PlayerDataManager.GetInstance().m_playerData.UpgradeEquip(i, (int)(_data.m_maxData.m_level - _nowLevel));

			// The counters add a fixed 40 per slot, not the number of levels gained.
			SaveManager.Instance.addEquipUpNum(40);

            SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_equipUp, 40);
			UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeEquip, 40);
		}
		//FIGHT NUM CHANGE
		vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
	}
	
	//检查 是否全部装备满级
	public bool AllEquipIsMax()
	{
		// Stops at the first slot that is not max; true only when all five are max.
		for (int i = 0;i < m_equipDatas.Length;i++)
		{
			if (m_equipDatas[i].m_isMax == false)
			{
				return false;
			}
		}
		return true;
	}
	
	public int GetAllEquipUpCount()
	{
		int count = 0;
		
		for (int i = 0;i < m_equipDatas.Length;i++)
		{
			// Sums each slot's GetEquipCanUpCout.
			count += m_equipDatas[i].GetEquipCanUpCout();
		}
		return count;
	}

	public bool EquipCanUpgrade()
	{
		for (int i = 0;i < m_equipDatas.Length;i++)
		{
			if (m_equipDatas[i].CheckUpgradeCondition())
			{
				return true;
			}
		}
		
		return false;
	}


	/// <summary>
	/// Converts a slot position to the code sent to DataReportManager.EquipLevelUp: 0→1, 1→5, 2→2,
	/// 3→3, 4→4, and any other value→0.
	/// </summary>
	public int getDataEyeIndex(int type)
	{

		int sendType = 0;
		switch (type)
		{
		case 0:
			sendType = 1;
			break;
		case 1:
			sendType = 5;
			break;
		case 2:
			sendType = 2;
			break;
		case 3:
			sendType = 3;
			break;
		case 4:
			sendType = 4;
			break;
		}
		return sendType;
	}

	//+ 2015年9月18日11:06:14   编号是根据装备类型的  EN_EquipType，而 该 脚本是根据 装备位置的升级  EquipListPanel
	public int GetOtherTypeByIndex(int index)
	{
		// Positions 0..4 map to the enum values of the same number; any other index returns -1.
		switch (index)
		{
		case 0:
			return (int)EquipDataManager.EN_EquipOtherType.CRIT;
		case 1:
			return (int)EquipDataManager.EN_EquipOtherType.WPN_RELOAD_SPEED;
		case 2:
			return (int)EquipDataManager.EN_EquipOtherType.COOL;
		case 3:
			return (int)EquipDataManager.EN_EquipOtherType.HERO_SPEED;
		case 4:
			return (int)EquipDataManager.EN_EquipOtherType.ITEM_POWER;
		default:
			return -1;
		}
	}

	public bool EquipIsMax(int _selectIndex)
	{
		// There is no range check, so an index outside 0..4 throws IndexOutOfRangeException.
		if (m_equipDatas[_selectIndex].m_isMax == false)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Does the same work as one loop pass of OnceUpgradeAllMax, then sends the fight event and
	/// reports the level-up as RMB with a fixed amount of 10. _data must be the entry at
	/// _selectIndex, because the index alone picks the player-data slot.
	/// </summary>
	public void OnceUpgradeMax(EquipUIData _data, int _selectIndex)
	{
		int _nowLevel = (int)_data.m_nowData.m_level;
		_data.OnceMaxLevel();
		//装备部分  升级成功后 写入本地
		PlayerDataManager.GetInstance().m_playerData.UpgradeEquip(_selectIndex, (int)(_data.m_maxData.m_level - _nowLevel));

		SaveManager.Instance.addEquipUpNum(40);

		SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_equipUp, 40);

		UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeEquip, 40);


		vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
		DataReportManager.instance.EquipLevelUp(getDataEyeIndex(_selectIndex), (int)_data.m_mainData.m_level, DataReportManager.EN_MONEYTYPE.MONEY_RMB, (int)10);
	}

	//GOLD UPGRADE
	/**
	 * 
	 * 装备 升级 金币
	 * 
	 **/
	public bool GoldUpgrade(EquipUIData _data, int _selectIndex)
    {
		// The guide step is sent before any check, so it fires even when the upgrade fails.
		vp_GlobalEvent<int>.Send("GUIDE_FINISH", 39);
		// Taken from m_nowData before LevelUp runs, so the costs reported below belong to the
		// level that was paid for.
		EquipUIData.ST_EQUIPINFO _needInfo = _data.m_nowData;

		//材料不足
		if (!_data.CheckMater())
		{
			PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(591), false);
			return false;
		}

		//金币不足
		bool _ret = PlayerDataManager.GetInstance().MoneyChange(-(int)_needInfo.m_need_gold);
		if (_ret == false)
		{
            PresentModel.m_isDeficiency = true;
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_EQUIPUPGRADE;
			PopUiManager.GetInstance().ShowGoldGift();
			return false;
		}

		//减材料
		_data.CostMater();

		// When the success roll fails, the gold and materials stay spent and false is returned
		// without a level change.
		if (_data.CanSuccess())
		{
			//升级成功
			_data.LevelUp();
			//装备部分  升级成功后 写入本地
			PlayerDataManager.GetInstance().m_playerData.UpgradeEquip(_selectIndex, 1);

			UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeEquip, 1);

			vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);

            DataReportManager.instance.EquipLevelUp(getDataEyeIndex(_selectIndex), (int)_data.m_mainData.m_level, DataReportManager.EN_MONEYTYPE.MONEY_GOLD, (int)_needInfo.m_need_gold);

            DataReportManager.instance.useGold((int)DataReportManager.EN_ITEMDIRECTION.ITEM_EQUIP, (int)_needInfo.m_need_gold, (int)(PlayerDataManager.GetInstance().GoldMoney));

			SaveManager.Instance.addEquipUpNum(1);

			SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_equipUp, 1);
			return true;
		}
		//升级失败
		return false;
	}


	/**
	 * 
	 * 装备 升级 钻石
	 * 
	 **/
	public bool DiamondUpgrade(EquipUIData _data, int _selectIndex)
	{
		Debug.Log("+++ EquipDataManager.DiamondUpgrade");
		// Unlike GoldUpgrade, there is no material check and no success roll: once the diamonds
		// are accepted, the level always rises.
		EquipUIData.ST_EQUIPINFO _needInfo = _data.m_nowData;
		if (PlayerDataManager.GetInstance().DiamondsChange(-(int)_needInfo.m_need_diamond))
		{
			//升级成功
			_data.LevelUp();
			//装备部分  升级成功后 写入本地
			PlayerDataManager.GetInstance().m_playerData.UpgradeEquip(_selectIndex, 1);

			UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeEquip, 1);

            DataReportManager.instance.EquipLevelUp(getDataEyeIndex(_selectIndex), (int)_data.m_mainData.m_level, DataReportManager.EN_MONEYTYPE.MONEY_DIAMOND, (int)_needInfo.m_need_diamond);

            DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_EQUIPPART, (int)_needInfo.m_need_diamond, (int)(PlayerDataManager.GetInstance().Diamonds));

			SaveManager.Instance.addEquipUpNum(1);

			SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_equipUp, 1);

			vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
			return true;
		}
		// Reached only when DiamondsChange refused the cost; the popup receives the missing price.
		PresentModel.m_isDeficiency = true;
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_EQUIPUPGRADE;
		PopUiManager.GetInstance().ShowDiamondGift(_needInfo.m_need_diamond);
		return false;
	}


	/**
	 * 
	 * 装备 直接升级
	 * 
	 **/
	public void FreeUpgrade(EquipUIData _data, int _selectIndex)
	{
		_data.LevelUp();
		//装备部分  升级成功后 写入本地
		PlayerDataManager.GetInstance().m_playerData.UpgradeEquip(_selectIndex, 1);

		UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeEquip, 1);

		SaveManager.Instance.addEquipUpNum(1);

		SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_equipUp, 1);

		vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
	}
}
