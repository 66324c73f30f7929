/*
 * Drives an on/off toggle in the settings UI whose behaviour depends on the GameObject's name:
 * musicEffect for sound effects, musicVol for background music, aimSwitch for assisted aiming.
 * Start shows the saved state. Each click flips that setting, updates the shared flags, sends the
 * change through vp_GlobalEvent, redraws the switch and plays a button sound. ChangeEffect only
 * draws the switch, and its argument true means off.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Switch manager.
/// </summary>
public class SwitchManager : MonoBehaviour,IPointerClickHandler
{
    /// <summary>
    /// Local positions for the knob and label in the off layout (knob left) and the on layout (knob
    /// right).
    /// </summary>
    Vector3 m_buttonLeftPos;
    Vector3 m_buttonRightPos;
    Vector3 m_textLeftPos;
    Vector3 m_textRightPos;
    /// <summary>
    /// Alpha 1 shows the on-image; alpha 0 hides it when the switch is off.
    /// </summary>
    Color m_backgroundColorShow;
    Color m_backgroundColorHide;

    void Start()
    {
        m_buttonLeftPos = new Vector3(-50, 0, 0);
        m_buttonRightPos = new Vector3(50, 0, 0);
        m_textLeftPos = new Vector3(-22, 0, 0);
        m_textRightPos = new Vector3(22, 0, 0);

        m_backgroundColorShow = new Color(1, 1, 1, 1);
        m_backgroundColorHide = new Color(1, 1, 1, 0);

        //设置音效开关的初始状态
        if (gameObject.name == "musicEffect")
        {
            if (PlayerDataManager.GetInstance().P_playerinfo.m_IsEffectclose == true)
            {
                ChangeEffect(true);
            }
            else
            {
                ChangeEffect(false);
            }
        }
        //设置背景音乐开关初始状态
        else if (gameObject.name == "musicVol")
        {
            if (PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose == true)
            {
                ChangeEffect(true);
            }
            else
            {
                ChangeEffect(false);
            }
        }
        //辅助瞄准
        else if (gameObject.name == "aimSwitch")
        {

            // The saved flag means enabled, so it is inverted to match ChangeEffect, whose true
            // means off.
            if (SaveManager.Instance.GetAssistAim())
            {
                ChangeEffect(false);
            }
            else
            {
                ChangeEffect(true);
            }
        }
    }


    //切换设置UI上开关按钮的状态
    public void OnPointerClick(PointerEventData eventData)
    {
        if (gameObject.name == "musicEffect")
        {

            //改变音效开关状态
            ChangeEffectStatus();
        }
        else if (gameObject.name == "musicVol")
        {

            //改变背景音乐开关状态
            ChangeVolStatus();
        }
        else if (gameObject.name == "aimSwitch")
        {

            //改变辅助瞄准状态
            ChangeAimStatus();
        }
        // The sound plays on every click, even on an object whose name matches none of the three
        // switches.
        AudioMusicManager.PlayEffectByID("UI_button");
    }
    //改变UI上面辅助瞄准的状态
    void ChangeAimStatus()
    {
        //新手引导相关
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", GUIDE_MODE.AIM);
		// Guide events are sent before the toggle is applied.
		vp_GlobalEvent<string,string>.Send("GuideSystemEventName","ClickButton","aimSwitch");
        
        // The flag is flipped in PlayerDataManager and saved, then inverted again for drawing, so
        // an enabled aim assist shows ON.
        PlayerDataManager.GetInstance().m_SaveIsAssistAaim = !PlayerDataManager.GetInstance().m_SaveIsAssistAaim;
        
		SaveManager.Instance.SaveAssistAim(PlayerDataManager.GetInstance().m_SaveIsAssistAaim);
		ChangeEffect(!PlayerDataManager.GetInstance().m_SaveIsAssistAaim);
    }
    //改变UI上面音效的状态
    void ChangeEffectStatus()
    {
        // The new closed state is the inverse of the stored one. It is written to GlobalData, sent
        // with the EFFECT event, copied back into the player info, then drawn.
        if (PlayerDataManager.GetInstance().P_playerinfo.m_IsEffectclose == true)
        {
            GlobalData.isCloseEffect = false;
            vp_GlobalEvent<bool>.Send(EventName.EFFECT, false);
        }
        else
        {
            GlobalData.isCloseEffect = true;
            vp_GlobalEvent<bool>.Send(EventName.EFFECT, true);
        }
        PlayerDataManager.GetInstance().P_playerinfo.m_IsEffectclose = GlobalData.isCloseEffect;
        ChangeEffect(GlobalData.isCloseEffect);
    }
    //改变UI上面背景音乐的状态
    void ChangeVolStatus()
    {
        // Same toggle pattern as the effect switch, using the music flag and the MUSIC event.
        if (PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose == true)
        {
            GlobalData.isCloseMusic = false;
            vp_GlobalEvent<bool>.Send(EventName.MUSIC, false);
        }
        else
        {
            GlobalData.isCloseMusic = true;
            vp_GlobalEvent<bool>.Send(EventName.MUSIC, true);
        }
        PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose = GlobalData.isCloseMusic;
        ChangeEffect(GlobalData.isCloseMusic);
    }
    //改变UI开关状态
    void ChangeEffect(bool changeSwitch)
    {
        // True puts the knob left and the label right, reading OFF; false mirrors that and shows
        // the on-image.
        if (changeSwitch)
        {
            transform.Find("Button").localPosition = m_buttonLeftPos;
            var text = transform.Find("Text");
            text.localPosition = m_textRightPos;
            text.GetComponent<Text>().text = "OFF";
            transform.Find("onImage").GetComponent<Image>().color = m_backgroundColorHide;
        }
        else
        {
            transform.Find("Button").localPosition = m_buttonRightPos;
            var text = transform.Find("Text");
            text.localPosition = m_textLeftPos;
            text.GetComponent<Text>().text = "ON";
            transform.Find("onImage").GetComponent<Image>().color = m_backgroundColorShow;
        }
    }
}
