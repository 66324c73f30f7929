/*
 * Fills the lobby player panel's five texts from PlayerDataManager, SaveManager and
 * PVP_PublicMethod. Awake looks up each child Text by name once, so UpdateUI, which rewrites all
 * five on every call, can run only after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

// The lobby's player panel: name, level, combat power, gold and diamonds.
public class PlayerDetail : MonoBehaviour
{
    private Text m_nameText;
    private Text m_levelText;
    private Text m_fightText;
    private Text m_goldText;
    private Text m_diamondText;

    void Awake()
    {
        m_nameText = transform.Find("NameText").GetComponent<Text>();
        m_levelText = transform.Find("LevelText").GetComponent<Text>();
        m_fightText = transform.Find("FightText").GetComponent<Text>();
        m_goldText = transform.Find("GoldText").GetComponent<Text>();
        m_diamondText = transform.Find("DiamondText").GetComponent<Text>();
    }

    public void UpdateUI()
    {
        m_nameText.text = SaveManager.Instance.GetPlayerNetName();
        m_levelText.text = PlayerDataManager.GetInstance().GetPlayerLevel().ToString();
        // Combat power here is weapon plus defence, the same sum the statistics upload sends as
        // power.
        m_fightText.text = PVP_PublicMethod.GetFightCapital().ToString();
        m_goldText.text = PlayerDataManager.GetInstance().GoldMoney.ToString();
        m_diamondText.text = PlayerDataManager.GetInstance().Diamonds.ToString();
    }
}
