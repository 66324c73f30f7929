using UnityEngine;
using UnityEngine.UI;

// The honor shop's list: a card per row of the honorshop table with its picture, name and honor
// price; a card opens the good's offer board, whose buy goes through the server.
public class UIHonorShop : MonoBehaviour
{
    public GameObject m_goodPrefab;

    void Awake()
    {
        Transform content = transform.Find("content");
        CSVReader table = honorshop.Instance();
        for (int i = 0; i < table.num(); i++)
        {
            BuyManager.EN_KindType kind = (BuyManager.EN_KindType)table.getInt(i, "goods_ID");
            GameObject go = GameObject.Instantiate(m_goodPrefab) as GameObject;
            go.transform.SetParent(content);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.Find("Icon").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteByImgName(table.get(i, "pic"));
            go.transform.Find("NameText").GetComponent<Text>().text = table.get(i, "name");
            go.transform.Find("PriceText").GetComponent<Text>().text = table.get(i, "price");
            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                AudioMusicManager.PlayEffectByID("UI_button");
                PopUiManager.GetInstance().CreatePopUI(string.Empty, kind);
            });
        }
    }
}
