using UnityEngine;
using UnityEngine.UI;

// The panel telling where an item is found: its icon, name and the items table's source text.
public class ItemGet : MonoBehaviour
{
    public void setData(int id)
    {
        string key = id.ToString();
        transform.Find("Panel/Icon").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteOfItemByItemId(id);
        transform.Find("Panel/NameText").GetComponent<Text>().text = items.Instance().getById(key, "items_name");
        transform.Find("Panel/GetText").GetComponent<Text>().text = items.Instance().getById(key, "items_get_word");
    }
}
