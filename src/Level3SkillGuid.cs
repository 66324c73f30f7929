/*
 * Walks the player through a skill button. A GUIDSKILL event names a child of joyStickControl:
 * that button is shown, the game pauses, and the button is moved into the guide panel beside text
 * 525. RELEASSKILL moves the button back to its old parent, resumes the game and destroys the
 * guide canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3SkillGuid : MonoBehaviour {

    GameObject m_guid;
    Transform m_guidsys;
    Text m_text;
    Transform m_oldp;
    Transform m_b;
	void Awake () {
        m_guid = GameObject.Instantiate(Resources.Load("battleui/GuideCanvas")) as GameObject;
        m_guidsys = m_guid.transform.Find("guideSystem");
        m_guid.SetActive(false);
        m_text = m_guid.transform.Find("guideSystem/normalSmallBoard_4/boardText").GetComponent<Text>();
        vp_GlobalEvent<string>.Register(EventName.GUIDSKILL, GuidSkill);
        vp_GlobalEvent.Register(EventName.RELEASSKILL, SendSkill);
	}

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.RELEASSKILL, SendSkill);
        vp_GlobalEvent<string>.Unregister(EventName.GUIDSKILL, GuidSkill);
    }

    void GuidSkill(string s)
    {    
        GameObject tempgame = GameObject.Find("joyStickControl");
        Transform skillBt = tempgame.transform.Find(s);
        skillBt.gameObject.SetActive(true);
        m_b = skillBt;
        PauseGameManager.Instance().PauseGame();
        m_oldp = skillBt.parent;
        // With false, the button keeps its local position and scale inside the guide panel rather
        // than its world placement.
        skillBt.SetParent(m_guidsys, false);

        m_text.text = ChooseTextHandle.getFontContent(525);
        m_guid.SetActive(true);
    }

    void SendSkill()
    {
        // Depends on GuidSkill having run first, since m_b and m_oldp are set only there.
        m_b.SetParent(m_oldp,false);
        PauseGameManager.Instance().ResumeGame();
        GameObject.Destroy(m_guid);
    }
}
