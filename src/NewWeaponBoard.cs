/*
 * Works through a queue of weapon ids: Show displays the first id's sprite and name from the
 * weapon table, and Next, hooked to the confirm button in Awake, drops that id and shows again, so
 * PopUiManager removes the board once the queue is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The board announcing new weapons, one at a time: its picture and name; confirming shows the
// next one and closes the board after the last.
public class NewWeaponBoard : MonoBehaviour
{
    private Image m_weaponImage;
    private Text m_nameText;
    private List<int> m_weaponIds = new List<int>();

    void Awake()
    {
        m_weaponImage = transform.Find("CurUi/PanelBg/WeaponImage").GetComponent<Image>();
        m_nameText = transform.Find("CurUi/PanelBg/NameText").GetComponent<Text>();
        transform.Find("CurUi/PanelBg/SureButton").GetComponent<Button>().onClick.AddListener(Next);
    }

    public void SetWeaponID(List<int> weaponIds, EN_WEAPONTIPTYPE type)
    {
        // A copy, so removing entries here leaves the caller's list unchanged.
        m_weaponIds = new List<int>(weaponIds);
        Show();
    }

    private void Next()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_weaponIds.RemoveAt(0);
        Show();
    }

    private void Show()
    {
        // An empty list passed in closes the board at once.
        if (m_weaponIds.Count == 0)
        {
            PopUiManager.GetInstance().RemovePopUI(gameObject);
            return;
        }
        string id = m_weaponIds[0].ToString();
        m_weaponImage.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(id, "wpn_config"));
        m_nameText.text = wpnConfig.Instance().getById(id, "wpn_name");
    }
}
