/*
 * Popup for buying extra plays of a golden mode with diamonds. Refresh must run first: it loads
 * how many times the mode has been bought, takes the diamond cost from the golden_buy table and
 * fills the labels. On a successful balance check a purchase bumps and saves the count, saves
 * golden times of 1, spends the diamonds and reports the use. If diamonds are short, it records
 * the pop place and opens the diamond gift board, and in both cases the board hides itself.
 */
using UnityEngine.UI;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GoldenBuyBoard : MonoBehaviour
{
    private Text needDiamondText;
    private Text buyCountText;
    private Button buyButton;
    private Button closeButton;

    /// <summary>
    /// Bought count and current cost, held as ObscuredTypes values that convert implicitly to int
    /// and float.
    /// </summary>
    private ObscuredInt num;
    private ObscuredFloat needDiamond;

    private EN_MODETYPE curType;

    private GameObject tip;
    private GameObject tip_catDog;
    private void Awake()
    {
        needDiamondText = transform.Find("Canvas/NeedDiamondText").GetComponent<Text>();
        buyCountText = transform.Find("Canvas/BuyCountText").GetComponent<Text>();
        buyButton = transform.Find("Canvas/BuyButton").GetComponent<Button>();
        closeButton = transform.Find("Canvas/CancelButton").GetComponent<Button>();
        tip = transform.Find("Canvas/TipText").gameObject;
        tip_catDog = transform.Find("Canvas/TipText_CatDog").gameObject;

        buyButton.onClick.AddListener(BuyGoldenTimes);
        closeButton.onClick.AddListener(CloseWindow);

    }

    public void Refresh(EN_MODETYPE type)
    {
        curType = type;
        //获得本次次数
        num = SaveManager.Instance.LoadGoldenTimesBuyCount(type);

        ObscuredInt tempNum = num;
        // The cost row is capped at 10, so a count of 14 looks up row 10, while E_Golden5 always
        // uses row 5 whatever the count.
        if (tempNum > 10)
        {
            tempNum = 10;
        }
        if (type == EN_MODETYPE.E_Golden5)
        {
            tempNum = 5;
        }
        needDiamond = golden_buy.Instance().getFloatById(tempNum.ToString(), "cost_diamond");
        needDiamondText.text = needDiamond.ToString();
        // The label shows the saved count minus one; for example, a count of 3 shows 2.
        buyCountText.text = ChooseTextHandle.getFontContent(496) + ((int)num - 1).ToString() + ChooseTextHandle.getFontContent(497);
        tip.SetActive(type != EN_MODETYPE.E_Golden5);
        tip_catDog.SetActive(type == EN_MODETYPE.E_Golden5);
    }

    private void BuyGoldenTimes()
    {
        if (BuyManager.GetInstance().MoneyCheck(GameDefine.EN_UnitType.UnitDiamond, needDiamond))
        {
            // The count rises before it is saved, so the next Refresh prices the following
            // purchase.
            num++;
            SaveManager.Instance.SaveGoldenTimesBuyCount(curType, num);
            SaveManager.Instance.SaveGoldenTimes(curType, 1);
            // Diamonds are spent before the report, so the reported balance is the one after
            // spending.
            BuyManager.GetInstance().CostMoney(GameDefine.EN_UnitType.UnitDiamond, needDiamond);
            if (curType == EN_MODETYPE.E_Golden1)
            {
                // The Diamonds value is turned into a string and parsed back to an int for the
                // report.
                DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_Golden_1_Buy, (int)needDiamond, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
            }
            else if (curType == EN_MODETYPE.E_Golden2)
            {
                DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_Golden_2_Buy, (int)needDiamond, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
            }
            else if (curType == EN_MODETYPE.E_Golden3)
            {
                DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_Golden_3_Buy, (int)needDiamond, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
            }
            else if (curType == EN_MODETYPE.E_Golden4)
            {
            }
            this.gameObject.SetActive(false);
        }
        else
        {
            //钻石不足
            if (curType == EN_MODETYPE.E_Golden1)
            {
                // POP_PLACE records which mode led to the shortage before the gift board opens.
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_golden_1Push;
            }
            else if (curType == EN_MODETYPE.E_Golden2)
            {
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_golden_2Push;
            }
            else if (curType == EN_MODETYPE.E_Golden3)
            {
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_golden_3Push;
            }
            else if (curType == EN_MODETYPE.E_Golden4)
            {
            }
            this.gameObject.SetActive(false);
            // The deficiency flag is set before the diamond gift board is shown.
            PresentModel.m_isDeficiency = true; 
            PopUiManager.GetInstance().ShowDiamondGift(2147483647);
        }
    }

    private void CloseWindow()
    {
        // Only hides the board, so a later Refresh can reuse it.
        this.gameObject.SetActive(false);
    }
}
