/*
 * Opens and closes the money activity window and holds its static state. Awake restores m_rmb and
 * all activity progress through MoneyActivitySave; m_moneyActivity keeps the live window so
 * GrowUpActivity can hide and reshow it.
 */
using UnityEngine;
using UnityEngine.UI;

//财富活动打开关闭类
public class MoneyActivityChange : MonoBehaviour {

    /// <summary>
    /// IsCanBuy requires this to be at least 1.
    /// </summary>
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_rmb = 0;
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_isOpenMoney = 0;
    public static GameObject m_moneyActivity = null;
    private static bool m_isOpen = false;
   
	void Awake () {
        MoneyActivitySave.LoadActivityRmb();
        MoneyActivitySave.LoadAll();
	}
	
    void OnDestroy()
    {
    }

	void Start () 
    {
		
	}

    public static void OpenMoneyActivity()
    {
        if (!m_isOpen)
        {
            m_isOpen = true;
            m_moneyActivity = Instantiate(Resources.Load("MoneyActivity/moneyActivity"), Vector3.zero, Quaternion.identity) as GameObject;
            m_moneyActivity.name = "moneyActivity";
        }
    }

    public void CloseMoneyActivity()
    {
        m_isOpen = false;
        // Finds the window by the name assigned when it was opened.
        Destroy(GameObject.Find("moneyActivity"));
    }

    public void OpenWealth()
    {
        WealthChange.OpenWealthActivity();
    }


    public void OpenGrowUp()
    {
        GrowUpActivity.OpenWealthActivity();
    }
}
