using UnityEngine;
using UnityEngine.UI;

// A good's card in the shop and on the gift boards: its picture, name, description and price; the
// buy button buys it (BuyManager pays gold and diamonds or calls the pay SDK).
public class GoodModel : MonoBehaviour
{
    private ShopManager.GoodInfor m_info;

    void Awake()
    {
        transform.Find("BuyButton").GetComponent<Button>().onClick.AddListener(Buy);
    }

    public void CreateGood(ShopManager.GoodInfor info)
    {
        m_info = info;
        transform.Find("Background").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteByImgName(info.goodBgName);
        transform.Find("Icon").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteByImgName(info.goodIcon);
        transform.Find("NameText").GetComponent<Text>().text = info.goodName;
        transform.Find("DesText").GetComponent<Text>().text = info.goodDescribe;
        transform.Find("BuyButton/PriceText").GetComponent<Text>().text = info.price;
    }

    private void Buy()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_SHOP;
        BuyManager.GetInstance().ShopBuy(m_info.kindsId, "0", NewPayManager.Instance.GetSdkName());
    }
}
