using UnityEngine;
using UnityEngine.UI;

// The lobby's player panel: name, level and combat power.
public class PlayerDetail : MonoBehaviour
{
    private Text m_nameText;
    private Text m_levelText;
    private Text m_fightText;

    void Awake()
    {
        m_nameText = transform.Find("NameText").GetComponent<Text>();
        m_levelText = transform.Find("LevelText").GetComponent<Text>();
        m_fightText = transform.Find("FightText").GetComponent<Text>();
    }

    public void UpdateUI()
    {
        m_nameText.text = SaveManager.Instance.GetPlayerNetName();
        m_levelText.text = PlayerDataManager.GetInstance().GetPlayerLevel().ToString();
        m_fightText.text = PVP_PublicMethod.GetFightCapital().ToString();
    }
}
