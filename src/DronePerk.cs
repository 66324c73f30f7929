/*
 * Shows and rerolls one perk slot of a drone. getData sets the drone, its level and the slot
 * number. RefreshUI then either shows the lock with the required level from the uac table, or
 * loads the slot's perk id from PlayerPrefs, rolling and saving one on first view. The reset
 * button checks the diamond balance and asks for confirmation for ids 11 to 15. ConfirmReset then
 * pays, rolls a new weighted perk, saves it and redraws it. RefreshCost keeps the price coloured
 * red or white as player data changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DronePerk : MonoBehaviour {
    
    private Text m_name;                     //天赋名
    private Text m_des;                      //描述
    private Text m_costNum;                  //价格
    private Text m_levelText;                //文字等级
    private Text m_lockText;                 //锁文本

    private GameObject m_lock;               //锁
    private Button m_resetButton;            //重置按钮

    /// <summary>
    /// This is a row id in uac_pupils, held as a string. RandomPerk produces it as the row index
    /// plus one.
    /// </summary>
    private string m_perkID;                 //当前天赋ID
    private int m_cost;                      //当前消耗钻石

    private int m_droneID;                   //无人机ID
    private int m_droneLevel;                //无人机等级
    private int m_perkNum;                   //技能表格

    void Awake()
    {
        m_name = transform.Find("Name").GetComponent<Text>();
        m_des = transform.Find("Des").GetComponent<Text>();
        m_costNum = transform.Find("ResetButton/ResetNum").GetComponent<Text>();
        m_levelText = transform.Find("Level").GetComponent<Text>();

        m_lockText = transform.Find("Lock/LockText").GetComponent<Text>();
        m_lock = transform.Find("Lock").gameObject;

        m_resetButton = transform.Find("ResetButton").GetComponent<Button>();
    }

    private void OnEnable()
    {
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshCost);
        // Every enabled slot listens for the same confirm event, so ConfirmReset filters by slot
        // number.
        vp_GlobalEvent<int>.Register(EventName.CUSTOM_CONFIRM, ConfirmReset);
        m_resetButton.onClick.AddListener(OnReset);
    }

    private void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshCost);
        vp_GlobalEvent<int>.Unregister(EventName.CUSTOM_CONFIRM, ConfirmReset);
        m_resetButton.onClick.RemoveAllListeners();
    }

    public void getData(int _droneID,int _droneLevel,int _perkNum)
    {
        m_droneID = _droneID;
        m_droneLevel = _droneLevel;
        m_perkNum = _perkNum;

        RefreshUI();
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void RefreshUI()
    {
        // getData can run before Awake, so the references are looked up here when still missing.
        if (m_resetButton == null)
        {
            Awake();
        }

        // The unlock level comes from the column pupils_lock_<slot>, for example pupils_lock_2 for
        // slot 2.
        int droneLevel = uac.Instance().getIntById(m_droneID.ToString(), "pupils_lock_" + m_perkNum);

        if (m_droneLevel < droneLevel)
        {
            ShowDes(false);
            m_lockText.text = ChooseTextHandle.getFontContent(588) + droneLevel + ChooseTextHandle.getFontContent(589); ;
        }
        else
        {
            ShowDes(true);
            // The key joins the drone id and the slot, for example drone 3 slot 2 gives
            // DronePerk32.
            m_perkID = PlayerPrefs.GetString("DronePerk" + m_droneID.ToString()+m_perkNum.ToString());

            if (string.IsNullOrEmpty(m_perkID))
            {
                // The first roll sums only B-grade weights. Its result is saved at once, so later
                // views show the same perk.
                RandomPerk(true);
                PlayerPrefs.SetString("DronePerk" + m_droneID.ToString() + m_perkNum.ToString(), m_perkID);
            }

            Reset(m_perkID);
            RefreshCost();
        }
    }

    //刷新按钮
    private void OnReset()
    {
        // Only the balance is checked here; the cost is paid in ConfirmReset, so cancelling the
        // confirm dialog spends nothing.
        if (m_cost <= (int)PlayerDataManager.GetInstance().Diamonds)
        {
            // Ids 11 to 15 are in the top colour tier used by Reset, so replacing one asks for
            // confirmation. The slot number is passed so the reply reaches this slot.
            if (int.Parse(m_perkID) > 10 && int.Parse(m_perkID) <= 15)
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomConfirm, ChooseTextHandle.getFontContent(590), false, m_perkNum);
            }
            else
            {
                ConfirmReset(m_perkNum);
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowDiamondGift(m_cost);
        }
        RefreshCost();
    }

    /// <summary>
    /// 确认重置
    /// </summary>
    /// <param name="_id"></param>
    private void ConfirmReset(int _id)
    {
        // Replies meant for another slot are ignored.
        if (_id != m_perkNum)
        {
            return;
        }

        // Payment goes through DiamondsChange, and if it refuses, the current perk is kept.
        if (!DroneLevelManager.Instance.IsDiamondEnough(m_cost))
        {
            return;
        }

        RandomPerk(false);
        PlayerPrefs.SetString("DronePerk" + m_droneID.ToString()+m_perkNum.ToString(), m_perkID);
        DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_DroneRefreshPerk, m_cost, (int)PlayerDataManager.GetInstance().GoldMoney - m_cost);
        Reset(m_perkID);
    }

    /// <summary>
    /// 重置函数
    /// </summary>
    private void Reset(string _perkID)
    {
        string _tempTextColor = string.Empty;

        // Perks are tiered by id (1–5, 6–10, above 10), and each tier has its own colour wrapper
        // for the level and description.
        if (int.Parse(_perkID) <= 5)
        {
            _tempTextColor = "<color=#00FF00>{0}</color>"; //绿
        }
        else if (int.Parse(_perkID) <= 10)
        {
            _tempTextColor = "<color=#02B9F6>{0}</color>"; //蓝
        }
        else
        {
            _tempTextColor = "<color=#DC51FF>{0}</color>"; //紫
        }

        //刷新文字
        string _tempLevel = uac_pupils.Instance().getById(_perkID, "pupils_lv");
        m_levelText.text = string.Format(_tempTextColor, _tempLevel);

        //刷新技能
        string _tempDes = uac_pupils.Instance().getById(_perkID, "pupils_describe") + (uac_pupils.Instance().getFloatById(_perkID, "pupils_nub") * 100f).ToString() + "%";
        // pupils_nub is a fraction shown as a percent, so 0.15 becomes 15%.
        m_des.text = string.Format(_tempTextColor, _tempDes);

        m_costNum.text = uac_pupils.Instance().getById(_perkID, "pupils_cost");
        // m_cost is the price of rerolling the current perk, and OnReset, ConfirmReset and
        // RefreshCost all read it.
        m_cost = uac_pupils.Instance().getIntById(_perkID, "pupils_cost");
    }

    /// <summary>
    /// 显示属性
    /// </summary>
    /// <param name="_show"></param>
    private void ShowDes(bool _show)
    {
        m_lock.gameObject.SetActive(!_show);
        m_levelText.gameObject.SetActive(_show);
        m_des.gameObject.SetActive(_show);
        m_resetButton.gameObject.SetActive(_show);
    }

    /// <summary>
    /// 技能获取
    /// </summary>
    /// <param name="_firstPerk"></param>
    private void RandomPerk(bool _firstPerk)
    {
        string _tempId = null;

        // When _firstPerk is set, only rows graded B add to the total. Otherwise every row adds
        // its weight.
        int _tempRandomWeight = 0;  //随机的权重总和

        for (int i = 0; i < uac_pupils.Instance().num(); ++i)
        {
            if (_firstPerk)
            {
                if (uac_pupils.Instance().get(i, "pupils_lv") == "B")
                {
                    _tempRandomWeight += uac_pupils.Instance().getInt(i, "pupils_weight");
                }
            }
            else
            {
                _tempRandomWeight += uac_pupils.Instance().getInt(i, "pupils_weight");
            }
        }

        // Random.Range with ints excludes the upper bound, so the roll runs from 0 to total minus
        // 1.
        int _num = Random.Range(0, _tempRandomWeight);

        int _startWeight = 0;

        int _tempNum = 0;

        for (int j = 0; j < uac_pupils.Instance().num(); j++)
        {
            // Each row owns the range from the running sum up to the sum plus its weight. With
            // weights 10, 20 and 30, a roll of 25 lands in row 1, giving id "2".
            _tempNum = _startWeight + uac_pupils.Instance().getInt(j, "pupils_weight");

            if (_num >= _startWeight && _num < _tempNum)
            {
                _tempId = (j + 1).ToString();
                break;
            }

            _startWeight += uac_pupils.Instance().getInt(j, "pupils_weight");
        }

        // A roll equal to the current perk starts a new roll over the full table, so a reset
        // changes the perk.
        if (m_perkID == _tempId)
        {
            RandomPerk(false);
        }
        else
        {
            m_perkID = _tempId;
        }
    }

    //刷新钻石花销
    private void RefreshCost()
    {
        // The price turns red when diamonds fall short of the cost, and white otherwise.
        if (m_cost > (int)PlayerDataManager.GetInstance().Diamonds)
            m_costNum.text = string.Format("<color=#ff0000>{0}</color>", m_cost);
        else
            m_costNum.text = string.Format("<color=#ffffff>{0}</color>", m_cost);
    }
}
