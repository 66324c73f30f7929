/*
 * Fills a level-up popup with the player's level and hero stats before and after the level gain,
 * then plays a particle effect. RemoveSelf closes the popup through PopUiManager and reports to
 * the guide system. The previous level comes from PopUiManager.m_exeLv, which Start overwrites
 * with the current level so the next popup starts from there.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using System;

public class PlayLvUp : MonoBehaviour
{
    private Text m_bmAftLv;
    private Text m_bmBefLv;
    private Text m_hpBef;
    private Text m_hpAft;
    private Text m_defenseBef;
    private Text m_defenseAft;
    private Text m_moveBef;
    private Text m_moveAft;
    private Text m_EnergyBef;
    private Text m_EnergyAft;

    private GameObject m_lvupEffect;

    [SerializeField]
    private GameObject m_effect;

    void Awake()
    {
        m_bmAftLv = transform.Find("lvUpBg/lvUpMatel/bmAfterLvup").GetComponent<Text>();
        m_bmBefLv = transform.Find("lvUpBg/lvUpMatel/bmBeforeLvup").GetComponent<Text>();
        m_hpBef = transform.Find("lvUpBg/lvUpInfoBg/hpbeforfText").GetComponent<Text>();
        m_hpAft = transform.Find("lvUpBg/lvUpInfoBg/hpafterText").GetComponent<Text>();
        m_defenseBef = transform.Find("lvUpBg/lvUpInfoBg/defensebeforfText").GetComponent<Text>();
        m_defenseAft = transform.Find("lvUpBg/lvUpInfoBg/defenseafterText").GetComponent<Text>();
        m_moveBef = transform.Find("lvUpBg/lvUpInfoBg/movebeforfText").GetComponent<Text>();
        m_moveAft = transform.Find("lvUpBg/lvUpInfoBg/moveafterText").GetComponent<Text>();

        m_EnergyBef = transform.Find("lvUpBg/lvUpInfoBg/itemUp/energybeforfText").GetComponent<Text>();
        m_EnergyAft = transform.Find("lvUpBg/lvUpInfoBg/itemUp/energyafterText").GetComponent<Text>();

        // The effect prefab is cloned per popup. Setting position before SetParent with
        // worldPositionStays false leaves (17, -323, 0) as the local position under this object.
        m_lvupEffect = Object.Instantiate(m_effect) as GameObject;
        m_lvupEffect.transform.position = new Vector3(17, -323, 0);
        m_lvupEffect.transform.SetParent(transform, false);
    }

    // Use this for initialization

    void Start()
    {
        //（热身）角色升级音效播放
        AudioMusicManager.PlayEffectByID("UI_levelup_hero");

        int curLv = (int)PlayerDataManager.GetInstance().P_playerData.m_level;
        int exeLv = PopUiManager.GetInstance().m_exeLv;
        // exeLv must be read before this write; afterwards m_exeLv equals curLv.
        PopUiManager.GetInstance().m_exeLv = (int)PlayerDataManager.GetInstance().P_playerData.m_level;

        m_bmBefLv.text = exeLv.ToString();
        m_bmAftLv.text = curLv.ToString();

        HeroData heroDataAfter = PlayerDataManager.GetInstance().GetHeroDataByLevel(curLv);
        // HP and defense are cast to int, dropping any fraction, while speed is printed as a
        // float.
        m_hpAft.text = ((int)heroDataAfter.hero_total_HP).ToString();
        m_defenseAft.text = ((int)heroDataAfter.hero_total_def).ToString();
        m_moveAft.text = ((float)heroDataAfter.hero_total_speed).ToString();

        HeroData preHeroData = PlayerDataManager.GetInstance().GetHeroDataByLevel(exeLv);
        m_hpBef.text = ((int)preHeroData.hero_total_HP).ToString();
        m_defenseBef.text = ((int)preHeroData.hero_total_def).ToString();
        m_moveBef.text = ((float)preHeroData.hero_total_speed).ToString();

        // Plays the clone made in Awake, which Unity runs before Start.
        m_lvupEffect.GetComponent<ParticleSystem>().Play();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RemoveSelf()
    {
        // The popup root is this object's parent, so that object is what gets removed.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "levelEnd");
    }
}
