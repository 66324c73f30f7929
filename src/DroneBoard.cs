/*
 * Shows a drone panel that pauses the game when opened in the play scene and stops its PanelBg
 * animation there, letting it play elsewhere. Closing it clears the global show flag and removes
 * the parent popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DroneBoard : MonoBehaviour
{
    private Animation m_anim;

    private void Awake()
    {
        m_anim = transform.Find("PanelBg").GetComponent<Animation>();
    }

    private void OnEnable()
    {
        if (GlobalLevelData.Instance.m_curScene.Equals("PlayScene_"))
        {
            PauseGameManager.Instance().PauseGame();

            if(m_anim != null)
            {
                m_anim.enabled = false;
            }
        }
        else
        {
            if (m_anim != null)
            {
                m_anim.enabled = true;
            }
        }
    }

    public void RemoveSelf()
    {
        GlobalData.m_showDroneBoard = false;
        // The parent object is what the popup manager tracks, not this child.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
    }
}
