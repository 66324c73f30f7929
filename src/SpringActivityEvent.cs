/*
 * Opens one of five activity destinations, chosen by a number at the end of this object's name,
 * then hides the activity panel. Cases 1 and 5 first require an unlock level of at least 11 in
 * ModeGroup[1]. Otherwise they show a dialog with text 546 and leave the panel open.
 */
using UnityEngine;

public class SpringActivityEvent : MonoBehaviour 
{

	
	public void EnterActivity()
	{
		// Takes the text after the last underscore: "Item_4" gives 4. With no underscore,
		// LastIndexOf gives -1 and the whole name is parsed. A non-numeric suffix makes int.Parse
		// throw.
		string name = transform.name.Substring(transform.name.LastIndexOf("_") + 1);
		int id = int.Parse(name);

		// Ids other than 1 to 5 do nothing.
		switch (id)
		{
			case 1:
			{
				if (SaveManager.Instance.ModeGroup[1].GetUnlockLevel() >= 11)
				{
					EnterAchivementActivity();
					CloseActivity();
				}
				else
				{
					PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(546),false,0,null, null, null);
				}
			}
			break;
			case 2:
			{
				EnterDragonGunActivity();
				CloseActivity();
			}
			break;
			case 3:
			{
				EnterCostRmbActivity();
				CloseActivity();
			}
			break;
			case 4:
			{
				EnterBuyGunActivity();
				CloseActivity();
			}
			break;
			case 5:
			{
				if (SaveManager.Instance.ModeGroup[1].GetUnlockLevel() >= 11)
				{
					EnterScarActivity();
					CloseActivity();
				}
				else
				{
					PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(546), false, 0, null, null, null);
				}
			}
			break;
		}
	}

	private void CloseActivity()
	{
		// The panel root is the fifth ancestor, so this needs that many parents above this object.
		transform.parent.parent.parent.parent.parent.gameObject.SetActive(false);
	}


	/// <summary>
	/// 跳转特工
	/// </summary>
	private void EnterScarActivity()
	{
		MainFunc.gotoRankPowerStage();
	}

	/// <summary>
	/// 成就进度界面
	/// </summary>
	private void EnterAchivementActivity()
	{
		MainFunc.gotoRank();
	}


	/// <summary>
	/// 购买龙枪
	/// </summary>
	private void EnterDragonGunActivity()
	{
		MainFunc.GotoShopGood(GameDefine.EN_GoodType.GoodWeapen, BuyManager.EN_KindType.e_DRAGON);
	}


	/// <summary>
	/// 购物礼包
	/// </summary>
	private void EnterBuyGunActivity()
	{
		MainFunc.GotoShopGood(GameDefine.EN_GoodType.GoodPresent, BuyManager.EN_KindType.e_NewSpringGift);
	}

	/// <summary>
	/// 免费钻石
	/// </summary>
	private void EnterCostRmbActivity()
	{
		MainFunc.gotoShop(GameDefine.EN_GoodType.GoodDiamond);
	}

	public void RefreshUI()
	{

	}
}
