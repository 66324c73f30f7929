/*
 * Drives the bomb-skill button tied to item 901. The on-screen count comes from ItemManager. With
 * stock, a click broadcasts RELEASSKILL; without stock it opens the purchase popup and sets an ad
 * reward of two items. A "SkillAct" event then runs SkillRelease: it lowers the count, reports one
 * item used, and starts FireDelay, which drops six bombs in a grid around the player 0.267 s
 * apart. All global handlers are added in Awake and removed in OnDestroy.
 */
using EventHandle;
using LogSystem;
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Core.Audio;
using UnityEngine.UI;
using Core.Battle;

public class PlaySkills : MonoBehaviour
{


    GameObject[] m_AvatarBomb;

    Button m_SkillButton;
    int m_curNum;
    Text m_TextNum;
    PlayerData m_playerdata;

    int m_ItemnID = 901;
    BuyItemTips.ItemData m_buyItem;
    void Awake()
    {

        vp_GlobalEvent.Register(EventName.PLAYSKILLUPDATE, new vp_GlobalCallback(updateUIData));
        vp_GlobalEvent.Register(EventName.SHOW_BIG_SKILL, new vp_GlobalCallback(showButton));
        vp_GlobalEvent.Register(EventName.BUYITEMS, new vp_GlobalCallback(BuyItemsSucess));
        vp_GlobalEvent.Register(EventName.UPDATESKILL, new vp_GlobalCallback(UpdateUI));
        vp_GlobalEvent.Register("SkillAct", new vp_GlobalCallback(SkillRelease));
        m_SkillButton = transform.GetComponent<Button>();
        m_SkillButton.onClick.AddListener(PlaySkillClick);
        // Six slots, matching the loop count in FireDelay.
        m_AvatarBomb = new GameObject[6];
        // Requires a child named BombNumText with a Text component.
        m_TextNum = transform.FindChild("BombNumText").GetComponent<Text>();
    }
    void OnDestroy()
    {

        vp_GlobalEvent.Unregister(EventName.PLAYSKILLUPDATE, new vp_GlobalCallback(updateUIData));
        vp_GlobalEvent.Unregister(EventName.SHOW_BIG_SKILL, new vp_GlobalCallback(showButton));
        vp_GlobalEvent.Unregister(EventName.BUYITEMS, new vp_GlobalCallback(BuyItemsSucess));
        vp_GlobalEvent.Unregister("SkillAct", new vp_GlobalCallback(SkillRelease));
        vp_GlobalEvent.Unregister(EventName.UPDATESKILL, new vp_GlobalCallback(UpdateUI));
    }
    public void updateUIData()
    {
        int _itemId = 901;
        // Re-reads the real stock; UpdateUI alone only shows the cached m_curNum.
        m_curNum = ItemManager.instance.getItemNumById(_itemId);
        this.UpdateUI();

    }
    void Start()
    {
        int _itemId = 901;
        m_curNum = ItemManager.instance.getItemNumById(_itemId);
        
        // Loads item 901's description, bundle size, name, price and type from the item table.
        // BuyItemsSucess adds the bundle size m_Num to the local count.
        m_buyItem.m_Des = item_use.Instance().getById(_itemId.ToString(), "item_describe");
        m_buyItem.m_Num = item_use.Instance().getIntById(_itemId.ToString(), "item_nub");
        m_buyItem.m_Name = item_use.Instance().getById(_itemId.ToString(), "item_name");
        m_buyItem.m_Price = item_use.Instance().getIntById(_itemId.ToString(), "item_price");
        m_buyItem.m_Type = item_use.Instance().getIntById(_itemId.ToString(), "item_type");
        // Fetched once here; FireDelay reads the player's transform and hero data through it.
        m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        
        
        // Initial visibility comes from ButtonUnblock; SHOW_BIG_SKILL can show the button later.
        if (ButtonUnblock.Instance().GetIsShow("BigSkill"))
            this.SetButtonVisiable(true);
        else
            this.SetButtonVisiable(false);
        
        this.UpdateUI();
    }
    void UpdateUI() {
        m_TextNum.text = m_curNum.ToString();
    }

    void PlaySkillClick()
    {
        DataReportManager.instance.RecordFightButton(ChooseTextHandle.getFontContent(461));
        int _itemId = 901;
        // Stock is re-read on every click, so a stale local count cannot allow a release.
        m_curNum = ItemManager.instance.getItemNumById(_itemId);

        if (m_curNum > 0)
        {
           
            // The click only broadcasts the request; the count drops when "SkillAct" reaches
            // SkillRelease.
            vp_GlobalEvent.Send(EventName.RELEASSKILL);
            TimerUtil.In(0.5f, SkillRecover);
            
        }
        else
        {
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT;
            PresentModel.m_isDeficiency = true;
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BuyAvatarBombBoard, true);
            AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.bigRpg);

            // The ad reward adds two of item 901 and refreshes the label.
            AdVedioCallBack.Instance.SetCallback(delegate() {
                ItemManager.instance.AddItem(901, 2);
                this.UpdateUI();
            });


        }

    }

    /// <summary>
    /// 技能CD恢复
    /// </summary>
    void SkillRecover()
    {

        
    }

    /// <summary>
    /// 技能释放
    /// </summary>
	void SkillRelease()
    {

        // The local count drops at once, and the inventory change is reported as -1 of item 901.
        m_curNum--;

        GameDefine.ObjectInfo objectInfo = new GameDefine.ObjectInfo();
        objectInfo.objectType = GameDefine.EN_ObjectType.ObjectItem;
        objectInfo.objectNum = (-1);
        objectInfo.objectId = m_ItemnID;
        AddObjectManager.Instance.AddObjectByObjectInfo(objectInfo,16);
        
        StartCoroutine("FireDelay");

        UpdateUI();


    }

    void BuyItemsSucess() {
        m_curNum += m_buyItem.m_Num;
        UpdateUI();
    }
    IEnumerator FireDelay()
    {
        ItemUseData data = new ItemUseData();
        data.Item_type = 9;
        int id = 901;
        data.Item_range = item_use.Instance().getIntById(id.ToString(), "item_range");
        data.Item_damage_lower = item_use.Instance().getIntById(id.ToString(), "item_damage_lower");
        data.Item_damage_upper = item_use.Instance().getIntById(id.ToString(), "item_damage_upper");
        // Adds the hero's total item power to the bomb data.
        data.AddFactor += m_playerdata.HeroData1.hero_total_item_power;

        // The grid anchor is 6 units ahead of the player and 4 to the left.
        Vector3 v = m_playerdata.transform.position + m_playerdata.transform.forward * 6;
        v -= m_playerdata.transform.right * 4;

        Vector3 v1 = Vector3.zero;
        
        for (int i = 0; i < 6; i++)
        {
            m_AvatarBomb[i] = ResoucesLoading.Instance.Instantiate(ResoucesLoading.AVATAR_BOMB);
            // i / 2 gives columns 0,0,1,1,2,2 (right offsets 0, 4, 8) and i % 2 gives rows 0,1
            // (back 0 or 4). This yields columns at -4, 0, 4 right and rows 6 and 2 ahead; for
            // example, i = 3 lands 0 right and 2 ahead.
            v1 = v + m_playerdata.transform.right * (i / 2) * 4;
            v1 -= m_playerdata.transform.forward * (i % 2) * 4;
            // Each bomb spawns 10 units above its ground point, which is sent as the
            // CREATE_AVATARBOMB target.
            m_AvatarBomb[i].transform.position = v1 + Vector3.up * 10;
            vp_TargetEvent<DamageInfo.DamageType, ItemUseData, Vector3>.Send(m_AvatarBomb[i], EventName.CREATE_AVATARBOMB, DamageInfo.DamageType.PlayerExplosion, data, v1, vp_TargetEventOptions.DontRequireReceiver);
            // With five waits of 0.267 s, the last bomb spawns about 1.34 s after the first.
            yield return new WaitForSeconds(0.267f);
        }
    }
    public void SetButtonEnable(bool _value)
    {
       
        // Toggles clickability only; SetButtonVisiable shows or hides the whole button object.
        m_SkillButton.interactable = _value;
    }
    public void SetButtonVisiable(bool _value)
    {
        
        m_SkillButton.gameObject.SetActive(_value);
    }
    public void showButton() {
        SetButtonVisiable(true);
    }

}
