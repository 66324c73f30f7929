/*
 * Drives a panel where the player redeems a typed code. UseCdKey checks it locally, then the
 * IGetData coroutine asks the award endpoint. A zero status stores the reward list in rewardData.
 * Next the flow makes sure a UID exists (GetUid, then ShowUid) before AddServerGoods sends the
 * rewards to the game server. On success, or on the ACCOUNT_ERR path through GetPlayerInfo,
 * rewards are applied locally, success is shown, the redemption is reported and the code is saved.
 * m_cdKey and rewardData are the state these callbacks share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using System;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using Network;
using pvp;
using ProtoBuf;

public class cdKeyManager : MonoBehaviour {

	private Text inputText;
	private Text errorText;
	private Text successText;

	private GameObject loading;
	private JSONNode rewardData;

	/// <summary>
	/// The award and report endpoints both receive the same JSON from CreateCdKey in a key query
	/// parameter.
	/// </summary>
	string m_awardUrl = ServerAdress.Local("http://203.0.113.10") + ":8080/cdkey_2/get_cdkey_award.php";
	string m_reportUrl = ServerAdress.Local("http://203.0.113.10") + ":8080/cdkey_2/report_cdkey_award.php";

	/// <summary>
	/// Set by UseCdKey, then read by CreateCdKey and saved after success. A new UseCdKey during a
	/// pending request changes what later callbacks use.
	/// </summary>
	private string m_cdKey = string.Empty;

	void Awake()
    {
        // Uses fixed child paths; if one is renamed, Find returns null and GetComponent throws
        // NullReferenceException.
        inputText = transform.Find("PanelBg/shopSuccess/InputField/Text").GetComponent<Text>();
        errorText = transform.Find("PanelBg/shopSuccess/errorText").GetComponent<Text>();
        successText = transform.Find("PanelBg/shopSuccess/successText").GetComponent<Text>();
    }

	// Use this for initialization
	void Start () {
		HideErrorAndSuccess();
	}

	public void UseCdKey()
    {
		AudioMusicManager.PlayEffectByID("UI_button");
		m_cdKey = inputText.text.Trim();

		// The already-used check runs before the empty check.
		if (SaveManager.Instance.IsHaveCdKeyInDB(m_cdKey))
		{
			ShowError(ChooseTextHandle.getFontContent(582));
			return;
		}
		// A code that is empty after trimming shows text 583.
		if (m_cdKey.CompareTo(string.Empty) == 0) 
		{
			ShowError(ChooseTextHandle.getFontContent(583));
			return;
		}
			
			GetAwardByCdKey(m_awardUrl, CreateCdKey());
	}

	/// <summary>
	/// Creates the cd key.
	/// </summary>
	private string CreateCdKey()
	{
		string UID = SystemInfo.deviceUniqueIdentifier;
		string GAMEID = FunctionSwitch.GAMEID;
		string CHANNEL = FunctionSwitch.CHANNEL;
		string VERSION = FunctionSwitch.VERSION;
		string PLATFORM = "android";

		StringBuilder resultJson = new StringBuilder();
		// Doubled braces give literal braces, producing {"cdkey":"…","imei":"…",…} with the
		// platform fixed to android.
		resultJson.AppendFormat("{{\"cdkey\":\"{0}\",\"imei\":\"{1}\",\"gameid\":\"{2}\",\"channel\":\"{3}\",\"version\":\"{4}\",\"platform\":\"{5}\"}}", m_cdKey, UID, GAMEID, CHANNEL, VERSION, PLATFORM);

		return resultJson.ToString();
	}

	/// <summary>
	/// Gets the award by cd key.
	/// </summary>
	/// <param name="url">URL.</param>
	/// <param name="sendData">Send data.</param>
	private void GetAwardByCdKey(string url, string sendData)
	{
		StartCoroutine(IGetData(url, sendData));
	}

	/// <summary>
	/// Is the get data.
	/// </summary>
	/// <returns>The get data.</returns>
	/// <param name="url">URL.</param>
	/// <param name="sendData">Send data.</param>
	IEnumerator IGetData(string url, string sendData)
	{
		ShowLoading();

		string awardUrl = string.Empty;
		if (sendData.CompareTo(string.Empty) == 0)
		{
			awardUrl = url;
		}
		else
		{
			// An empty sendData uses the url unchanged.
			awardUrl = url + "?" + "key=" + sendData;
		}
		WWW awarddata = new WWW(awardUrl);

		yield return awarddata;



		string resContent = string.Empty;

		if (!string.IsNullOrEmpty(awarddata.error))
		{
			ShowError(ChooseTextHandle.getFontContent(584));
		}
		else
		{
			resContent = awarddata.text;

			if (resContent.CompareTo(string.Empty) == 0)
			{
				ShowError(ChooseTextHandle.getFontContent(585));
			}
			else
			{
				ReadResponseData(resContent);
			}
		}

		RemoveLoading();
	}

	/// <summary>
	/// Reads the response data.
	/// </summary>
	/// <param name="content">Content.</param>
	private void ReadResponseData(string content)
	{
		// The response is read by position: element 0 is the status, and element 1 is the error
		// message or the reward list.
		JSONNode res = JSON.Parse(content);
		JSONNode status = res[0];
		int stateNum = status.AsInt;

		if (stateNum != 0)
		{
			JSONNode mag = res[1];
			string showMsg = mag.Value;

			ShowError(showMsg);
			return;
		}

		rewardData = res[1];
		// A stored UID of 0 means none yet, so one is fetched first; ShowUid then continues to
		// AddServerGoods.
		if (SaveManager.Instance.GetUID() == 0)
		{
			GetUid();
		}
		else
		{
			AddServerGoods();
		}
	}

	/// <summary>
	/// Shows the error.
	/// </summary>
	/// <param name="error">Error.</param>
	private void ShowError(string error)
	{
		HideErrorAndSuccess();
		// Replaces this one message in simplified characters with its traditional-character form.
		if (error == "兑换码无效")
		{
			error = "兌換碼無效";
		}
		errorText.text = error;
		errorText.gameObject.SetActive(true);
		// Earlier timers are not cancelled, so an older one can hide a newer message before its
		// four seconds are up.
		Invoke("HideErrorAndSuccess", 4);
	}

	/// <summary>
	/// Shows the success.
	/// </summary>
	private void ShowSuccess()
	{
		HideErrorAndSuccess();
		successText.text = ChooseTextHandle.getFontContent(586);
		successText.gameObject.SetActive(true);
		Invoke("HideErrorAndSuccess", 4);
	}

	/// <summary>
	/// Hides the error and success.
	/// </summary>
	private void HideErrorAndSuccess()
	{
		errorText.gameObject.SetActive(false);
		successText.gameObject.SetActive(false);
	}

	private void ShowLoading()
	{
		// Each call makes a new board; only the one referenced last is destroyed by RemoveLoading.
		loading = UnityEngine.Object.Instantiate(Resources.Load("common/LoadingBoard")) as GameObject;
	}

	private void RemoveLoading()
	{
		UnityEngine.Object.DestroyImmediate(loading);
	}

	/// <summary>
	/// Cds the key reward.
	/// </summary>
	/// <param name="award">Award.</param>
	private void CdKeyReward(JSONNode award)
	{
		// Each child is read as [type, id, num]. Entries with a missing type node, or a type or id
		// of 0, are skipped before the object is added locally.
		JSONNode nullNode = null;

		IEnumerable<JSONNode> antiAward = award.Childs;

		foreach (JSONNode oneAward in antiAward)
		{
			JSONNode type = oneAward[0];
			JSONNode id = oneAward[1];
			JSONNode num = oneAward[2];

			if (type == nullNode)
			{
				continue;
			}

			ObscuredInt atype = type.AsInt;
			ObscuredInt aid = id.AsInt;
			ObscuredInt anum = num.AsInt;

			if ((int)atype == 0 || (int)aid == 0)
			{
				continue;
			}

			BuyManager.GetInstance().AddObjByCdkey((GameDefine.EN_ObjectType)(int)atype, (int)aid, (int)anum);
		}
	}

	private void SendCdKeyCallBack()
	{
		string url = m_reportUrl + "?key=" + CreateCdKey();
		// The request is started but its response is never read.
		new WWW(url);
	}

	public void RemoveSelf()
	{
		AudioMusicManager.PlayEffectByID("UI_button");
		// Removes the parent object, which holds this panel.
		PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
	}


	private void GetUid()
	{
		uint CMD = (uint)PB.GETUID;
		GetUidReq cmdContent = new GetUidReq();

		// Sends an empty GetUidReq; ShowUid handles the reply.
		HttpUtility.Instance.HttpRequest(SS_TYPE.GAME, false, true, CMD, cmdContent, ShowUid);
	}

	/// <summary>
	/// Handles the uid response.
	/// </summary>
	/// <param name="cmd">Command.</param>
	/// <param name="content">Content.</param>
	private void ShowUid(uint cmd, byte[] content)
	{
		pvp.GetUidRes response = Network.PackCodec.Deserialize<pvp.GetUidRes>(content);

		if (response != null)
		{
			// The new uid is saved under the UID key before the goods request.
			PlayerPrefs.SetInt("UID", response.uid);
			AddServerGoods();
		}
		else
		{
			// In this branch response is null, so the code shown is always TIPS_CODE.CONNECT.
			PopUiManager.GetInstance().ShowNetError(response == null ? (int)TIPS_CODE.CONNECT : response.status);
		}
	}

	private void AddServerGoods()
	{
		uint CMD = (uint)PB.ADDSERVERGOODS;
		AddServerGoodsReq cmdContent = new AddServerGoodsReq();

		// Only entries whose type node is missing are skipped here. Zero type or id values are
		// still sent, unlike in CdKeyReward.
		IEnumerable<JSONNode> award = rewardData.Childs;
		JSONNode nullNode = null;
		
		foreach (JSONNode oneAward in award)
		{
			JSONNode type = oneAward[0];
			JSONNode id = oneAward[1];
			JSONNode num = oneAward[2];
			
			if (type == nullNode)
			{
				continue;
			}
			
			ObscuredInt atype = type.AsInt;
			ObscuredInt aid = id.AsInt;
			ObscuredInt anum = num.AsInt;

			GoodsInfo goodsInfo = new GoodsInfo();
			goodsInfo.type = (int)atype;
			goodsInfo.id = (int)aid;
			goodsInfo.num = (int)anum;
			cmdContent.add_goods_list.Add(goodsInfo);
		}
		HttpUtility.Instance.HttpRequest(SS_TYPE.GAME, false, true, CMD, cmdContent, OnAddServerGoods);
	}

	private void OnAddServerGoods(uint cmd, byte[] content)
	{
		pvp.AddServerGoodsRes response = Network.PackCodec.Deserialize<pvp.AddServerGoodsRes>(content);
		
		if (response != null)
		{
			// Any status other than SUCCEED or ACCOUNT_ERR shows no message.
			if (response.status == (int)TIPS_CODE.SUCCEED)
			{
				// The code is saved last, after rewards, success text and report, so UseCdKey
				// rejects it from then on.
				CdKeyReward(rewardData);
				ShowSuccess();
				SendCdKeyCallBack();
				SaveManager.Instance.SaveCdKeyInDB(m_cdKey);
			}
			else if (response.status == (int)TIPS_CODE.ACCOUNT_ERR)
			{
				GetPlayerInfo();
			}
		}
		else
		{
			ShowError(ChooseTextHandle.getFontContent(587));
		}
	}

	private void GetPlayerInfo()
	{
		NetUtil.Instance.GetPlayerState(OnGetPlayerInfo);
	}

	private void OnGetPlayerInfo(uint cmd, byte[] content)
	{
		pvp.GetPlayerStateRes response = Network.PackCodec.Deserialize<pvp.GetPlayerStateRes>(content);
		
		// Status 0 refreshes honor from the returned player, then runs the same success steps as
		// OnAddServerGoods.
		if (response != null && response.status == 0)
		{
			CurrencyManager.Instance.SetHonor(response.player.honor, (int)CurrencyManager.CMDSRC.REGISTER);
			CdKeyReward(rewardData);
			ShowSuccess();
			SendCdKeyCallBack();
			SaveManager.Instance.SaveCdKeyInDB(m_cdKey);
		}
		else
		{
			ShowError(ChooseTextHandle.getFontContent(587));
		}
	}
}
