/*
 * Decides whether a gold mode may be entered. With entries left it starts the battle directly;
 * otherwise it compares today's date with the stored last-entry date to either grant one free
 * entry or show the purchase board with an ad offer. The chosen mode is kept in the static
 * curType, which CheckGoldenTimes sets before GetNetTime reads it.
 */
using UnityEngine;
using BestHTTP;
using LitJson;
using System;


/// <summary>
/// 金币副本免费次数1次，通过后第二天0点恢复
/// </summary>
public class GoldenStatic : MonoBehaviour
{
	private static EN_MODETYPE curType;
	private static HTTPRequest request;

	public static void EnterGoledn (EN_MODETYPE type)
	{
		Debug.Log ("+++ GoldenStatic.EnterGoledn : " + type);

		// CheckGoldenTimes returns true only when the stored count is zero or less, so true here
		// means no entries are left.
		if (CheckGoldenTimes (type)) {
			RequestNetTime ();
		} else {
			GotoBattle (type);
		}
	}

	/// <summary>
	/// 是否请求网络时间
	/// </summary>
	/// <param name="type">Type.</param>
	public static bool CheckGoldenTimes (EN_MODETYPE type)
	{
		curType = type;//存放副本类型

		if ((int)SaveManager.Instance.LoadGoldenTimes (type) <= 0) {
			//次数已经使用完!!!!!!!!!!!
			return true;
		}

		//保存了上次请求的时间
		DateTime tempTIme = SaveManager.Instance.LoadGoldenTimesEnterTime (curType);
		// Stamps today only when the stored date is from an earlier day, so repeated entries on
		// the same day keep the first stamp.
		if (tempTIme.Date < DateTime.Now.Date) {
			SaveManager.Instance.SaveGoldenTimesEnterTime (curType, DateTime.Now.ToString ());
		}

		return false;
	}

	private static void RequestNetTime ()
	{
		Debug.Log ("+++ GoldenStatic.RequestNetTime");
		// Called directly with null arguments; neither parameter is read.
		GetNetTime (null, null);
	}

	public static void emptyRequest ()
	{
		if (request != null) {
			request.Callback = null;
			request = null;
		}
	}

	private static void GetNetTime (HTTPRequest originalRequest, HTTPResponse response)
	{
		Debug.Log ("+++ GoldenStatic.GetNetTime");
		
		//保存上一次进入的时间
		DateTime tempTIme = SaveManager.Instance.LoadGoldenTimesEnterTime (curType);

		if (DateTime.Now.Date != tempTIme.Date) {
			//可以进入
			Debug.Log ("+++ GoldenStatic.GetNetTime2");
			SaveManager.Instance.SaveGoldenTimesEnterTime (curType, DateTime.Now.ToString ());
			SaveManager.Instance.SaveGoldenTimes (curType, 1);
			GotoBattle (curType);
		} else {
			//不可以进入 - 要钱!!
			Debug.Log ("+++ GoldenStatic.GetNetTime3");
			ShowGoldenBuyBoard ();

			//AD回调
			AdVedioCallBack.Instance.ShowDelayIcon (AdVedioCallBack.IconType.battleChance);
			// The lambda reads curType when the ad completes, not now, so it restores one entry
			// for whichever mode was chosen last.
			AdVedioCallBack.Instance.SetCallback (() => {
				SaveManager.Instance.SaveGoldenTimes (curType, 1);
			});
		}
		request = null;
	}

	public static void GotoBattle (EN_MODETYPE type)//GoldenMode
	{
		Debug.Log ("+++ GoldenStatic.GotoBattle");
		// Indexes ModeGroup by the enum's integer value. A LockState of -1 blocks entry without
		// any message.
		if (SaveManager.Instance.ModeGroup [(int)type].LockState != -1) {
			AudioMusicManager.PlayEffectByID ("UI_button");
			GlobalLevelData.Instance.SetModeType (type);
			GlobalLevelData.Instance.SetScrollLevelCount (0);
			Application.LoadLevel ("loading");
		}
	}

	/// <summary>
	/// Created from Resources on first use and then reused. Unity's null check also treats a
	/// destroyed board as null, so it is rebuilt in that case.
	/// </summary>
	private static GoldenBuyBoard buyBoard;

	private static void ShowGoldenBuyBoard ()
	{
		if (buyBoard == null) {
			UnityEngine.Object obj = Resources.Load ("common/GoldenBuyBoard");
			GameObject board = UnityEngine.Object.Instantiate (obj) as GameObject;
			buyBoard = board.GetComponent<GoldenBuyBoard> ();
		}
		buyBoard.gameObject.SetActive (true);

		buyBoard.Refresh (curType);
	}

}
