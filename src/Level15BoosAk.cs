/*
 * Watches a boss enemy's health and, the first time it drops below half, pauses the game and shows
 * a tip board. Clicking the tip resumes play, sends SENDGUIDEAWARD with 1, 2, 1 and destroys the
 * board. While the component exists, a SENDPOP event opens the VIP popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level15BoosAk :MonoBehaviour {

    EnemyModel m_model;
    bool m_ak;
    GameObject m_guid;
    Text m_text;
    Button m_bu;
	// Use this for initialization
	void Awake () {

        m_model = this.GetComponent<EnemyModel>();
        m_guid = GameObject.Instantiate(Resources.Load("common/TipCanvas")) as GameObject;
        m_guid.SetActive(false);
        m_text = m_guid.transform.Find("TipButton/systemBoard/boardText").GetComponent<Text>();
        m_bu = m_guid.transform.Find("TipButton").GetComponent<Button>();
        m_bu.onClick.AddListener(SendGun);
        vp_GlobalEvent.Register(EventName.SENDPOP,SendPop);
	}

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.SENDPOP, SendPop);
    }

    void SendPop()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip, true);
    }

    void LateUpdate()
    {
        if (m_ak)
        {
            return;
        }
        // With enemy_HP of 1000, this fires once current health is under 500; m_ak keeps it to a
        // single time.
        if (m_model.Enemy_CurrentHp < 0.5f * m_model.enemy_HP)
        {
            PauseGameManager.Instance().PauseGame();
            m_text.text = ChooseTextHandle.getFontContent(524);
            m_guid.SetActive(true);
            m_ak = true;
        }
    }

    void SendGun()
    {
        PauseGameManager.Instance().ResumeGame();
        vp_GlobalEvent<int,int,int>.Send(EventName.SENDGUIDEAWARD, 1,2,1);
        // Removed before the board is destroyed, so a later click cannot repeat the award.
        m_bu.onClick.RemoveListener(SendGun);
        GameObject.Destroy(m_guid);
    }
}
