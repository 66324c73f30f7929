using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gold counter at the top of the battle screen; dropped gold flies to its icon.
/// </summary>
public class GoldUITopManager : MonoBehaviour
{
    private Transform m_goldIcon;
    private Text m_goldText;

    void Awake()
    {
        m_goldIcon = transform.Find("GoldGroup/GoldIcon");
        m_goldText = transform.Find("GoldGroup/GoldText").GetComponent<Text>();
    }

    void Update()
    {
        m_goldText.text = BattleUIManager.Instance.GetGoldNum().ToString();
    }

    public Vector3 GetGoldposition()
    {
        return m_goldIcon.position;
    }
}
