/*
 * Takes result strings passed into its public callback methods and hands the parsed pieces to the
 * payment, reporting, store, notice and activity managers. Payment results go SdkPayResult, then
 * PayResultSucceed or PayResultFail, then BuyCallBack, which adds a status code and passes five
 * pipe-separated fields to SdkManager. Timed activities work in two steps: the callback stores the
 * raw JSON in a field and posts a request to the time endpoint, and the response handler parses
 * that stored JSON and checks the returned server time against StartTime and Deadline.
 * ActiveInfoCallBack sends each entry of an activity list to the matching callback by active_name,
 * and Update passes the Android Escape key to the SDK exit.
 */
using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;
using LogSystem;
using SimpleJSON;
using System;
using UnityEngine;
public class BuyCallBackManager : MonoBehaviour
{
	/// <summary>
	/// Created once by RequestNetTime and never reset, so only the first RebateCallBack sends a
	/// time request; later calls only replace rebateStr.
	/// </summary>
	private HTTPRequest request;
	/// <summary>
	/// Raw JSON kept between a callback and its time response; a second call before the response
	/// arrives replaces it, so the handler parses the newest string.
	/// </summary>
	private string rebateStr = string.Empty;
	private string saleStr = string.Empty;
	private string pushStr = string.Empty;
	private string catDogStr = string.Empty;
	private string m_signStr;
	/// <summary>
	/// Set by OpenRebate when the money activity is found inside or past its window.
	/// </summary>
	public static bool m_isOpenMoneyActivity = false;
	private static string moneyActivityStr = string.Empty;
	/// <summary>
	/// Static like moneyActivityStr, so it is shared by every instance and sends at most one money
	/// time request.
	/// </summary>
	private static HTTPRequest requestMoney;
	private void Start()
	{
	}
	private void Update()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			SdkManager.GetInstance().Exit();
		}
	}
	/// <summary>
	/// Splits on '|'. Code "2" reports a not-shown state from the three '_' fields and resumes the
	/// game. Code "3|pay|a_b_c_5" calls Buy("a","b",5), skipping the third field, and int.Parse
	/// throws if the fourth field is not numeric. "3|show|…" resumes and then reports a shown
	/// state. Any other first code only resumes, while "3" with an unknown second part does
	/// nothing.
	/// </summary>
	public void XlcwPUCallback(string result)
	{
		string[] parts = result.Split(new char[]
		{
			'|'
		});
		if (parts[0].Equals("2"))
		{
			string[] fields = parts[1].Split(new char[]
			{
				'_'
			});
			DataReportManager.instance.BouncedState(fields[0], false, fields[1], fields[2]);
			PauseGameManager.Instance().ResumeGame();
		}
		else if (parts[0].Equals("3"))
		{
			if (parts[1].Equals("pay"))
			{
				string[] fields = parts[2].Split(new char[]
				{
					'_'
				});
				SdkManager.GetInstance().Buy(fields[0], fields[1], int.Parse(fields[3]));
			}
			else if (parts[1].Equals("show"))
			{
				PauseGameManager.Instance().ResumeGame();
				string[] fields = parts[2].Split(new char[]
				{
					'_'
				});
				DataReportManager.instance.BouncedState(fields[0], true, fields[1], fields[2]);
			}
		}
		else
		{
			PauseGameManager.Instance().ResumeGame();
		}
	}
	/// <summary>
	/// Needs at least five '|' fields, the last being the status code added by PayResultSucceed
	/// ("1") or PayResultFail ("2"). Fewer fields throw at the index.
	/// </summary>
	private void BuyCallBack(string result)
	{
		LogSystem.Logger.Log("result = " + result);
		string[] parts = result.Split(new char[]
		{
			'|'
		});
		SdkManager.GetInstance().BuyCallBack(parts[0], parts[1], parts[2], parts[3], parts[4]);
		// Resets the item source after each purchase result, so the next report starts from the
		// default place.
		DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WHERE;
	}
	public void PayResultSucceed(string paycode)
	{
		LogSystem.Logger.Log("PayResult Succeed");
		this.BuyCallBack(paycode + "|1");
	}
	public void PayResultFail(string paycode)
	{
		LogSystem.Logger.Log("PayResult Fail");
		this.BuyCallBack(paycode + "|2");
	}
	/// <summary>
	/// "fail" and "cancel" both lead to failure code 2, "succeed" leads to 1, and any other status
	/// word is ignored. Only the second '|' field is passed on.
	/// </summary>
	public void SdkPayResult(string result)
	{
		LogSystem.Logger.Log("xlcw sdk result = " + result);
		string[] parts = result.Split(new char[]
		{
			'|'
		});
		if (parts[0].Equals("fail") || parts[0].Equals("cancel"))
		{
			this.PayResultFail(parts[1]);
		}
		else
		{
			if (parts[0].Equals("succeed"))
			{
				this.PayResultSucceed(parts[1]);
			}
		}
	}
	public void MusicCallBack(string result)
	{
	}
	public void OnResumeCallBack()
	{
	}
	public void OnPauseCallBack()
	{
	}
	/// <summary>
	/// A null parse result skips the config update.
	/// </summary>
	public void SDKCallBack(string result)
	{
		JSONNode node = JSONNode.Parse(result);
		if (node != null)
		{
			NewPayManager.Instance.GetNewPayConfig(node);
		}
	}
	public void NetWorkCallBack(string result)
	{
		JSONNode node = JSONNode.Parse(result);
		if (node != null)
		{
			PushManager.Instance.GetConfig(node);
		}
	}
	/// <summary>
	/// Two-second connect and overall timeouts; GetNetTime runs when the request ends.
	/// </summary>
	private void RequestNetTime()
	{
		if (this.request == null)
		{
			this.request = HttpUtility.Instance.GetTimeHttp();
			this.request.MethodType = HTTPMethods.Post;
			this.request.ConnectTimeout = TimeSpan.FromSeconds(2.0);
			this.request.Timeout = TimeSpan.FromSeconds(2.0);
			this.request.Callback = new OnRequestFinishedDelegate(this.GetNetTime);
			this.request.Send();
		}
	}
	/// <summary>
	/// A null response, such as after a timeout, opens nothing.
	/// </summary>
	private void GetNetTime(HTTPRequest originalRequest, HTTPResponse response)
	{
		if (this.request != null && response != null)
		{
			DateTime dateTime = HttpUtility.StrToDateTime(response.DataAsText);
			JSONNode node = JSONNode.Parse(this.rebateStr);
			UDActMgr.Instance.OpenRebate(node, dateTime);
		}
	}
	public void RebateCallBack(string result)
	{
		// Must be stored before the request, because GetNetTime reads rebateStr when the response
		// arrives.
		this.rebateStr = result;
		this.RequestNetTime();
	}
	private void ReplacementCallBack(string result)
	{
		// Clears the list first, so it ends up with only the first '|' field: "A|B" leaves ["A"].
		BuyManager.GetInstance().SupplyStrList.Clear();
		string[] parts = result.Split(new char[]
		{
			'|'
		});
		BuyManager.GetInstance().SupplyStrList.Add(parts[0]);
	}
	public void MoneyActivityCallBack(string result)
	{
		BuyCallBackManager.moneyActivityStr = result;
		BuyCallBackManager.MoneyActivityTime();
	}
	private static void MoneyActivityTime()
	{
		if (BuyCallBackManager.requestMoney == null)
		{
			BuyCallBackManager.requestMoney = HttpUtility.Instance.GetTimeHttp();
			BuyCallBackManager.requestMoney.MethodType = HTTPMethods.Post;
			BuyCallBackManager.requestMoney.ConnectTimeout = TimeSpan.FromSeconds(2.0);
			BuyCallBackManager.requestMoney.Timeout = TimeSpan.FromSeconds(2.0);
			BuyCallBackManager.requestMoney.Callback = new OnRequestFinishedDelegate(BuyCallBackManager.GetNetTimeMoney);
			BuyCallBackManager.requestMoney.Send();
		}
	}
	private static void GetNetTimeMoney(HTTPRequest originalRequest, HTTPResponse response)
	{
		if (response != null)
		{
			DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
			JSONNode node = JSONNode.Parse(BuyCallBackManager.moneyActivityStr);
			BuyCallBackManager.OpenRebate(node, netTime);
		}
	}
	/// <summary>
	/// Only status 1 has an effect. The window is inclusive: with start 10:00, deadline 12:00 and
	/// net time 12:00, the activity opens, sends the event and saves. At 12:30 it closes, sends the
	/// event and saves. At 09:00 nothing changes. Convert.ToDateTime throws on text it cannot
	/// parse.
	/// </summary>
	public static void OpenRebate(JSONNode node, DateTime netTime)
	{
		UDAct uDAct = new UDAct();
		if (node["Status"] != null)
		{
			uDAct.m_status = node["Status"].AsInt;
		}
		uDAct.m_beginTime = (string)node["StartTime"];
		uDAct.m_endTime = (string)node["Deadline"];
		DateTime t = Convert.ToDateTime(uDAct.m_beginTime);
		DateTime t2 = Convert.ToDateTime(uDAct.m_endTime);
		if (uDAct.m_status == 1)
		{
			if (DateTime.Compare(t, netTime) <= 0 && DateTime.Compare(netTime, t2) <= 0)
			{
				BuyCallBackManager.m_isOpenMoneyActivity = true;
				vp_GlobalEvent.Send(EventName.OPEN_MONEY_ACTIVITY);
				MoneyActivityChange.m_isOpenMoney = 1;
				MoneyActivitySave.SaveAll();
				return;
			}
			if (DateTime.Compare(netTime, t2) > 0)
			{
				BuyCallBackManager.m_isOpenMoneyActivity = false;
				vp_GlobalEvent.Send(EventName.OPEN_MONEY_ACTIVITY);
				MoneyActivityChange.m_isOpenMoney = 0;
				MoneyActivitySave.SaveAll();
			}
		}
	}
	/// <summary>
	/// Does nothing unless status is 0. Each data entry is passed on as its own JSON text, and
	/// unknown active_name values are skipped.
	/// </summary>
	private void ActiveInfoCallBack(JSONNode node)
	{
		if (node["status"] == null || node["status"].AsInt != 0)
		{
			return;
		}
		for (int i = 0; i < node["data"].Count; i++)
		{
			string name = (string)node["data"][i]["active_name"];
			JSONNode active = node["data"][i];
			string result = active.ToString();
			if (name == "fund")
			{
				this.MoneyActivityCallBack(result);
			}
			else
			{
				if (name == "sale")
				{
					this.SaleCallBack(result);
				}
				else
				{
					if (name == "push_notice")
					{
						this.PushNoticeCallback(result);
					}
					else
					{
						if (name == "sign_in")
						{
							this.SignInCallBack(result);
						}
						else
						{
							if (name == "double_eleven")
							{
								this.CatDogCallback(result);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Parses the text and uses the node overload, which does the routing.
	/// </summary>
	public void ActiveInfoCallBack(string result)
	{
		JSONNode node = JSONNode.Parse(result);
		this.ActiveInfoCallBack(node);
	}
	/// <summary>
	/// Only code "1" acts. It grants parts[1] diamonds with source 69 and shows a popup built from
	/// text 757, the amount and text 758, with 756 as the extra text. int.Parse throws on a
	/// non-numeric amount.
	/// </summary>
	public void GoogleADCallBack(string result)
	{
		string[] parts = result.Split(new char[]
		{
			'|'
		});
		if (parts[0].Equals("1"))
		{
			string amount = parts[1];
			GameDefine.ObjectInfo objectInfo = default(GameDefine.ObjectInfo);
			objectInfo.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
			objectInfo.objectNum = int.Parse(amount);
			AddObjectManager.Instance.AddObjectByObjectInfo(objectInfo, 69);
			PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomConfirm, ChooseTextHandle.getFontContent(757) + amount + ChooseTextHandle.getFontContent(758), false, 889, IconManager.Instance.GetSpriteByImgName("z_diamond1"), null, ChooseTextHandle.getFontContent(756));
		}
	}
	/// <summary>
	/// Expects "1|amount|time". On the first call it saves the time and grants diamonds. After that
	/// it grants only if the new time falls on a later calendar date than the stored one, so day N
	/// 10:00 followed by day N 18:00 gives nothing. The stored time is updated either way.
	/// </summary>
	public void FacebookCallBack(string result)
	{
		string[] parts = result.Split(new char[]
		{
			'|'
		});
		if (parts[0].Equals("1"))
		{
			if (string.IsNullOrEmpty(SaveManager.Instance.GetFacebookTime()))
			{
				SaveManager.Instance.SaveFacebookTime(parts[2]);
				this.SendDiamond(int.Parse(parts[1]));
			}
			else
			{
				DateTime dateTime = HttpUtility.StrToDateTime(SaveManager.Instance.GetFacebookTime());
				if (HttpUtility.StrToDateTime(parts[2]).Date > dateTime.Date)
				{
					this.SendDiamond(int.Parse(parts[1]));
				}
				SaveManager.Instance.SaveFacebookTime(parts[2]);
			}
		}
	}
	/// <summary>
	/// Same grant as GoogleADCallBack but with source 70 and no extra popup text.
	/// </summary>
	private void SendDiamond(int _num)
	{
		GameDefine.ObjectInfo objectInfo = default(GameDefine.ObjectInfo);
		objectInfo.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
		objectInfo.objectNum = _num;
		AddObjectManager.Instance.AddObjectByObjectInfo(objectInfo, 70);
		PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomConfirm, string.Concat(new object[]
		{
			ChooseTextHandle.getFontContent(757),
			_num,
			ChooseTextHandle.getFontContent(758)
		}), false, 889, IconManager.Instance.GetSpriteByImgName("z_diamond1"), null, null);
	}
	/// <summary>
	/// Unlike the rebate path, this builds a new request on every call, with five-second timeouts.
	/// </summary>
	public void SignInCallBack(string result)
	{
		this.m_signStr = result;
		HTTPRequest timeHttp = HttpUtility.Instance.GetTimeHttp();
		timeHttp.MethodType = HTTPMethods.Post;
		timeHttp.ConnectTimeout = TimeSpan.FromSeconds(5.0);
		timeHttp.Timeout = TimeSpan.FromSeconds(5.0);
		timeHttp.Callback = new OnRequestFinishedDelegate(this.GetSignInNetTime);
		timeHttp.Send();
	}
	private void GetSignInNetTime(HTTPRequest originalResuqest, HTTPResponse response)
	{
		if (response != null)
		{
			DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
			this.SignIn(this.m_signStr, netTime);
		}
	}
	/// <summary>
	/// Stores the parsed activity in GameDefine.SIGN_ACT whatever its status or times; other
	/// handlers check the window themselves.
	/// </summary>
	private void SignIn(string str, DateTime netTime)
	{
		JSONNode node = JSONNode.Parse(str);
		UDAct uDAct = new UDAct();
		if (node["Status"] != null)
		{
			uDAct.m_status = node["Status"].AsInt;
		}
		uDAct.m_beginTime = (string)node["StartTime"];
		uDAct.m_endTime = (string)node["Deadline"];
		GameDefine.SIGN_ACT = uDAct;
	}
	/// <summary>
	/// Builds a new request on every call, with two-second timeouts; the response is handled by
	/// GetSaleNetTime.
	/// </summary>
	public void SaleCallBack(string result)
	{
		this.saleStr = result;
		HTTPRequest obj = HttpUtility.Instance.GetTimeHttp();
		obj.MethodType = HTTPMethods.Post;
		obj.ConnectTimeout = TimeSpan.FromSeconds(2.0);
		obj.Timeout = TimeSpan.FromSeconds(2.0);
		obj.Callback = new OnRequestFinishedDelegate(this.GetSaleNetTime);
		obj.Send();
	}
	private void GetSaleNetTime(HTTPRequest originalRequest, HTTPResponse response)
	{
		if (response != null)
		{
			DateTime dateTime = HttpUtility.StrToDateTime(response.DataAsText);
			this.OpenSale(this.saleStr, dateTime);
		}
	}
	/// <summary>
	/// Only when the status is 1 and the server time is inside the inclusive window does it reset
	/// the store with HStoreInit and add one HStoreData per data entry. Otherwise the current store
	/// data stays as it is.
	/// </summary>
	private void OpenSale(string str, DateTime netTime)
	{
		JSONNode node = JSONNode.Parse(str);
		UDAct uDAct = new UDAct();
		if (node["Status"] != null)
		{
			uDAct.m_status = node["Status"].AsInt;
		}
		uDAct.m_beginTime = (string)node["StartTime"];
		uDAct.m_endTime = (string)node["Deadline"];
		DateTime t = Convert.ToDateTime(uDAct.m_beginTime);
		DateTime t2 = Convert.ToDateTime(uDAct.m_endTime);
		if (uDAct.m_status == 1 && DateTime.Compare(t, netTime) <= 0 && DateTime.Compare(netTime, t2) <= 0)
		{
			BuyManager.GetInstance().HStoreInit();
			for (int i = 0; i < node["data"].Count; i++)
			{
				HStoreData hStoreData = new HStoreData();
				// goods_ID is cast straight to the kind enum, so any number is accepted here.
				hStoreData.KindID = (BuyManager.EN_KindType)node["data"][i]["goods_ID"].AsInt;
				hStoreData.GoodTag = node["data"][i]["shop_type"].AsInt;
				hStoreData.Price = node["data"][i]["price"].AsFloat;
				hStoreData.SalePrice = node["data"][i]["sale_price"].AsFloat;
				hStoreData.SalePercent = node["data"][i]["sale_percent"].AsFloat;
				hStoreData.KindName = (string)node["data"][i]["describe"];
				BuyManager.GetInstance().AddHStoreData(hStoreData);
			}
		}
	}
	public void PushNoticeCallback(string result)
	{
		this.pushStr = result;
		HTTPRequest timeHttp = HttpUtility.Instance.GetTimeHttp();
		timeHttp.MethodType = HTTPMethods.Post;
		timeHttp.ConnectTimeout = TimeSpan.FromSeconds(5.0);
		timeHttp.Timeout = TimeSpan.FromSeconds(5.0);
		timeHttp.Callback = new OnRequestFinishedDelegate(this.GetNoticeNetTime);
		timeHttp.Send();
	}
	private void GetNoticeNetTime(HTTPRequest originalRequest, HTTPResponse response)
	{
		if (response != null)
		{
			DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
			this.PushNotice(this.pushStr, netTime);
		}
	}
	/// <summary>
	/// An active notice is added to the board as the whole parsed node, including its times.
	/// </summary>
	private void PushNotice(string str, DateTime netTime)
	{
		JSONNode node = JSONNode.Parse(str);
		UDAct uDAct = new UDAct();
		if (node["Status"] != null)
		{
			uDAct.m_status = node["Status"].AsInt;
		}
		uDAct.m_beginTime = (string)node["StartTime"];
		uDAct.m_endTime = (string)node["Deadline"];
		DateTime t = Convert.ToDateTime(uDAct.m_beginTime);
		DateTime t2 = Convert.ToDateTime(uDAct.m_endTime);
		if (uDAct.m_status == 1)
		{
			if (DateTime.Compare(t, netTime) <= 0 && DateTime.Compare(netTime, t2) <= 0)
			{
				NoticeBoardData.Instance.AddNoticeData(node);
			}
		}
	}
	public void CatDogCallback(string result)
	{
		this.catDogStr = result;
		HTTPRequest timeHttp = HttpUtility.Instance.GetTimeHttp();
		timeHttp.MethodType = HTTPMethods.Post;
		timeHttp.ConnectTimeout = TimeSpan.FromSeconds(5.0);
		timeHttp.Timeout = TimeSpan.FromSeconds(5.0);
		timeHttp.Callback = new OnRequestFinishedDelegate(this.GetCatDogNetTime);
		timeHttp.Send();
	}
	private void GetCatDogNetTime(HTTPRequest originalRequest, HTTPResponse response)
	{
		if (response != null)
		{
			DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
			this.CatDogStatus(this.catDogStr, netTime);
		}
	}
	/// <summary>
	/// Only sets the open flag and times. It never sets the flag back to false, so an expired or
	/// inactive response leaves the earlier state.
	/// </summary>
	private void CatDogStatus(string str, DateTime netTime)
	{
		JSONNode node = JSONNode.Parse(str);
		UDAct uDAct = new UDAct();
		if (node["Status"] != null)
		{
			uDAct.m_status = node["Status"].AsInt;
		}
		uDAct.m_beginTime = (string)node["StartTime"];
		uDAct.m_endTime = (string)node["Deadline"];
		DateTime dateTime = Convert.ToDateTime(uDAct.m_beginTime);
		DateTime dateTime2 = Convert.ToDateTime(uDAct.m_endTime);
		if (uDAct.m_status == 1 && DateTime.Compare(dateTime, netTime) <= 0 && DateTime.Compare(netTime, dateTime2) <= 0)
		{
			GlobalData.m_catDogIsOpen = true;
			GlobalData.m_catDogStartTime = dateTime;
			GlobalData.m_catDogEndTime = dateTime2;
		}
	}
}
