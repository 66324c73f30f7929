using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Banner of an endless battle shown every fifth wave: what reaching this wave is worth, from
/// endless_level_reward.
/// </summary>
public class EndlessAward : MonoBehaviour
{
    public void UpdateUI()
    {
        string id = ((int)GlobalLevelData.Instance.GetScrollLevelCount()).ToString();
        CSVReader reward = endless_level_reward.Instance();
        transform.Find("DesText").GetComponent<Text>().text = reward.getById(id, "describe");
        ShowItem("Item1", reward.getIntById(id, "reward_ID"));
        ShowItem("Item2", reward.getIntById(id, "reward_ID2"));
    }

    // An id of -1 means no reward in this place.
    private void ShowItem(string _path, int _itemId)
    {
        Image icon = transform.Find(_path).GetComponent<Image>();
        icon.gameObject.SetActive(_itemId > 0);
        if (_itemId > 0)
        {
            icon.sprite = IconManager.Instance.GetSpriteOfItemByItemId(_itemId);
        }
    }
}
