/*
 * Shows a first-purchase dialog. If any money has been spent, it offers 2000 diamonds with a
 * confirm button. Otherwise it shows the tus image and a go-to-shop button. Pressing the button
 * grants the diamonds once, guarded by the saved first flag, or opens the diamond shop. Either way
 * the dialog then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstBoard : MonoBehaviour
{
    private Text m_Text;
    private Text m_buySuccessText;

    private Transform m_Camera;
    private Transform m_CurUi;
    private Transform m_zhi;

    private Button m_shopSure;

    private Image m_ico;
    private Image m_successDia;
    private Image m_buttonImage;
    private Image m_tus;
    private Image m_shopSuccess;
    private Image m_PanelBg;

    private void Awake()
    {  
        m_shopSure = transform.Find("CurUi/PanelBg/shopSuccess/shopSure").GetComponent<Button>();

        m_ico = transform.Find("CurUi/PanelBg/shopSuccess/zhi/ico").GetComponent<Image>();      
        m_successDia = transform.Find("CurUi/PanelBg/shopSuccess/zhi/successDia").GetComponent<Image>();
        m_buttonImage = transform.Find("CurUi/PanelBg/shopSuccess/shopSure/buttonImage").GetComponent<Image>();
        m_tus = transform.Find("CurUi/PanelBg/shopSuccess/tus").GetComponent<Image>();     
        m_shopSuccess = transform.Find("CurUi/PanelBg/shopSuccess").GetComponent<Image>();
        m_PanelBg = transform.Find("CurUi/PanelBg").GetComponent<Image>();

        m_Text = transform.Find("CurUi/PanelBg/shopSuccess/zhi/Text").GetComponent<Text>();
        m_buySuccessText = transform.Find("CurUi/PanelBg/shopSuccess/zhi/buySuccessText").GetComponent<Text>();

        m_Camera = transform.Find("Camera").GetComponent<Transform>();
        m_CurUi = transform.Find("CurUi").GetComponent<Transform>();
        m_zhi = transform.Find("CurUi/PanelBg/shopSuccess/zhi").GetComponent<Transform>();


       

        // The cost total chosen here also decides the branch in ResponseShopSure, so the dialog
        // text and the button's effect match.
        if (SaveManager.Instance.LoadCostMoney() > 0)
        {
            m_zhi.gameObject.SetActive(true);
            m_tus.gameObject.SetActive(false);
            m_buySuccessText.text = "Congratulations on your first award of 2000 diamond! ";
            m_buttonImage.sprite = IconManager.Instance.GetSpriteByImgName("TextImage/text_confirm");
        }
        else
        {
            m_zhi.gameObject.SetActive(false);
            m_tus.gameObject.SetActive(true);
            m_buttonImage.sprite = IconManager.Instance.GetSpriteByImgName("TextImage/text_goto");
            // The go-to sprite is resized to its own pixel size. The confirm sprite keeps the
            // image's current size.
            m_buttonImage.SetNativeSize();
        }
    }

    private void OnEnable()
    {
        // The listener is added on enable and cleared on disable, so enabling again does not stack
        // duplicate handlers.
        m_shopSure.onClick.AddListener(ResponseShopSure);
    }

    private void OnDisable()
    {
        m_shopSure.onClick.RemoveAllListeners();
    }
    
    private void ResponseShopSure()
    {
        if (SaveManager.Instance.LoadCostMoney() > 0)
        {
            // The flag is saved before the diamonds are added, so the reward is granted only while
            // the flag is still unset.
            if (!SaveManager.Instance.GetIsFirst())
            {
                SaveManager.Instance.SaveFirst();

                GameDefine.ObjectInfo OwnObjInfo2 = default(GameDefine.ObjectInfo);
                OwnObjInfo2.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
                OwnObjInfo2.objectNum = 2000;
                AddObjectManager.Instance.AddObjectByObjectInfo(OwnObjInfo2, 72);
            }
        }
        else
        {
            MainFunc.gotoShop(GameDefine.EN_GoodType.GoodDiamond);
        }

        // Both branches end by destroying the dialog at once.
        DestroyImmediate(gameObject);
    }

    public void Close()
    {
        DestroyImmediate(gameObject);
    }
}
