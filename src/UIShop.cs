/*
 * Store screen with a money tab and an honor tab. The money store opens directly. The honor store
 * is reached through a chain of HTTP requests: get a UID if there is none, get the player state,
 * sync any unsent local order, then query the buy counts. Only success at the last step shows the
 * honor panel, and most failures or stops along the way switch the money toggle back on. Editor
 * and debug builds skip the level lock on the honor tab. Listeners are added on enable and all
 * removed on disable, so they do not pile up across re-enables.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoBuf;
using Network;

public class UIShop : MonoBehaviour
{
    private Toggle moneyToggle;
    private Toggle honorToggle;
    private GameObject moneyLockGo;
    private GameObject honorLockGo;
    private GameObject MoneyGo;
    private GameObject honorGo;

    void Awake()
    {
        moneyToggle = transform.Find("ToggleGroup/MoneyToggle").GetComponent<Toggle>();
        honorToggle = transform.Find("ToggleGroup/HonorToggle").GetComponent<Toggle>();
        moneyLockGo = transform.Find("ToggleGroup/MoneyToggle/LockImage").gameObject;
        honorLockGo = transform.Find("ToggleGroup/HonorToggle/LockImage").gameObject;
        MoneyGo = this.transform.Find("shopUi").gameObject;
        honorGo = this.transform.Find("UIHonorShop").gameObject;
    }

    void OnEnable()
    {
        // Every enable starts on the money store, and the money tab never shows a lock.
        ShowMoneyStore();
        moneyLockGo.SetActive(false);
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
        {
            honorLockGo.SetActive(false);
        }
        else
        {
            // The lock stays until level 25 of ModeGroup[1] is unlocked; ShowHonorStore(bool)
            // repeats this check when the tab is clicked.
            honorLockGo.SetActive(!SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25));
        }
        // onValueChanged passes a bool, so these bind to the private bool overloads, not to the
        // public methods that take no parameters.
        moneyToggle.onValueChanged.AddListener(ShowMoneyStore);
        honorToggle.onValueChanged.AddListener(ShowHonorStore);

        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, OnBackMain);
    }

    void OnDisable()
    {
        moneyToggle.onValueChanged.RemoveAllListeners();
        honorToggle.onValueChanged.RemoveAllListeners();
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, OnBackMain);
    }

    private void OnBackMain()
    {
        MainFunc.back();
    }

    public void ShowMoneyStore()
    {
        moneyToggle.isOn = true;
        MoneyGo.SetActive(true);
        honorGo.SetActive(false);
    }

    /// <summary>
    /// Public entry that runs the whole honor-store request chain as if the tab had been switched
    /// on.
    /// </summary>
    public void ShowHonorStore()
    {
        ShowHonorStore(true);
    }

    private void ShowMoneyStore(bool isOn)
    {
        // Switching the tab off does nothing here; the other toggle's handler sets the panels.
        if (isOn)
        {
            MoneyGo.SetActive(isOn);
            honorGo.SetActive(false);
        }
    }

    private void ShowHonorStore(bool isOn)
    {
        // 发送网络消息，并开启loading界面
        if (isOn)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
            {
                if (SaveManager.Instance.GetUID() == 0)
                {
                    HonorShopGetUid();
                }
                else
                {
                    GetPlayerInfo();
                }
            }
            else
            {
                if (!SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25))
                {
                    // The locked tab snaps back to the money store and shows the lock message.
                    moneyToggle.isOn = true;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(561));
                }
                else
                {
                    if (SaveManager.Instance.GetUID() == 0)
                    {
                        HonorShopGetUid();
                    }
                    else
                    {
                        GetPlayerInfo();
                    }
                }
            }
        }
    }

    private void HonorShopGetUid()
    {
        uint cmdID = 100000u;
        pvp.GetUidReq request = new pvp.GetUidReq();
        HttpUtility.Instance.HttpRequest(3, false, true, cmdID, request, OnHonorShopGetUid);
    }

    private void OnHonorShopGetUid(uint cmd, byte[] content)
    {
        // On a decoded reply this stores the UID in PlayerPrefs, sets item 404 to 3 and item 8012
        // to 2, then uploads statistics and continues to GetPlayerInfo in that callback.
        pvp.GetUidRes response = PackCodec.Deserialize<pvp.GetUidRes>(content);
        if (response != null)
        {
            PlayerPrefs.SetInt("UID", response.uid);
            NetWorkUtil.Log("" + response.uid);
            // 新手物资
            ItemManager.instance.SetItemNum(404, 3);
            ItemManager.instance.SetItemNum(8012, 2);

            // 数据统计
            NetUtil.Instance.UploadStatistics(() => { GetPlayerInfo(); });
        }
        else
        {
            moneyToggle.isOn = true;
            PopUiManager.GetInstance().ShowNetError((response==null)?-2:response.status);
        }
    }

    private void GetPlayerInfo()
    {
        NetUtil.Instance.GetPlayerState(OnGetPlayerInfo);
    }

    private void OnGetPlayerInfo(uint cmd, byte[] content)
    {
        pvp.GetPlayerStateRes response = Network.PackCodec.Deserialize<pvp.GetPlayerStateRes>(content);
        if (response != null)
        {
            // 检查昵称
            if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
            {
                // A missing nickname stops the chain: the nickname popup opens and the store stays
                // on money.
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName,true);
                moneyToggle.isOn = true;
                return;
            }

            // Only statuses 0 and 6 are handled; any other status leaves the toggles and panels as
            // they are.
            if (response.status==0)
            {
                // 更新荣誉点数
                CurrencyManager.Instance.SetHonor(response.player.honor, 48);
                // 进入荣誉商店
                CanGotoHonorShop();
            }
            else if (response.status == 6)
            {
                // 检查到排名未上传，显示Loading界面，推延一秒重新发送请求
                HttpUtility.Instance.ShowLoading();
                // The retry repeats for as long as the server answers 6, and the money panel is
                // shown while it waits.
                TimerUtil.In(1, () =>
                    {
                        HttpUtility.Instance.RemoveLoading();
                        GetPlayerInfo();
                    });
                moneyToggle.isOn = true;
            }
        }
        else
        {
            moneyToggle.isOn = true;
            PopUiManager.GetInstance().ShowNetError((response == null) ? -2 : response.status);
        }
    }

    // 进入荣誉商店
    private void CanGotoHonorShop()
    {
        uint cmdID = 100008u;
        // An unsent local purchase has to be synced before entering; with none, the chain goes
        // straight to the buy-count query.
        pvp.RMBSynPackgeReq request = SaveManager.Instance.GetUnUploadOrder();
        if (request!=null)
        {
            HttpUtility.Instance.HttpRequest(3, false, true, cmdID, request, OnCanGotoHonorShop);
        }
        else
        {
            GotoHonorShop();
        }
    }

    private void OnCanGotoHonorShop(uint cmd, byte[] content)
    {
        pvp.RMBSynPackgeRes response = Network.PackCodec.Deserialize<pvp.RMBSynPackgeRes>(content);
        if (response != null)
        {
            // Both branches delete the local order and continue, but only status 0 first adds the
            // package named by packge_ID to the player's items.
            if (response.status == 0)
            {
                // 更新荣誉商品数据
                BuyManager.KindsInfo info = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)(int)response.packge_info.packge_ID);
                BuyManager.GetInstance().AddItem(info,DataReportManager.EN_ITEMSOURCE.ITEM_HONORSHOP);
                SaveManager.Instance.DeleteLocalOrder();
                GotoHonorShop();
            }
            else
            {
                SaveManager.Instance.DeleteLocalOrder();
                GotoHonorShop();
            }
        }
        else
        {
            moneyToggle.isOn = true;
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(552));
        }
    }

    private void GotoHonorShop()
    {
        uint cmdID = 100026u;
        pvp.QueryPackgeBuyNumReq request = new pvp.QueryPackgeBuyNumReq();
        // The query sends packge_id 0, and the whole reply goes to
        // HonorShopManager.SetGoodsBuyNum.
        request.packge_id = 0;
        HttpUtility.Instance.HttpRequest(3, false, true, cmdID, request, OnGotoHonorShop);
    }

    private void OnGotoHonorShop(uint cmd, byte[] content)
    {
        pvp.QueryPackgeBuyNumRes response = Network.PackCodec.Deserialize<pvp.QueryPackgeBuyNumRes>(content);
        if (response != null)
        {
            // A non-zero status leaves both panels unchanged and shows no message.
            if (response.status == 0)
            {
                DataReportManager.instance.ReportEnter(DataReportManager.EN_ITEMSOURCE.ITEM_MAININTERFACE);
                // 更新限购商品次数
                HonorShopManager.Instance.SetGoodsBuyNum(response);
                honorToggle.isOn = true;
                moneyToggle.isOn = false;
                MoneyGo.SetActive(false);
                honorGo.SetActive(true);
            }
        }
        else
        {
            moneyToggle.isOn = true;
            PopUiManager.GetInstance().ShowNetError((response==null) ? -2 : response.status);
        }
    }
}
