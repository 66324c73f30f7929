/*
 * Slides a main-menu group of RectTransform panels in and out with DOTween. Awake caches each
 * panel's resting anchored position. Reset and RestButtomAnim start the present and gift panels
 * away from their resting spots and tween them back, while Play and PlayButtomAnim tween them away
 * and can call back when the gift panel finishes. The select-mode panel runs its own enter and
 * exit animations. Awake must run before any other method, because every target is built from the
 * cached positions.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AnimationPosition : MonoBehaviour {

	/// <summary>
	/// Length in seconds of every tween here, and of the touch shield in Reset.
	/// </summary>
	public float duration;
	RectTransform m_present;
	Vector3 m_posPresent;

	RectTransform m_btmMenu;
	Vector3 m_posBtmMenu;

	RectTransform sbGiftGo;
	Vector3 m_posSBGift;
	SelectModeUI m_selectMode;

	void Awake () {
		m_present = transform.Find("PanelPresent") as RectTransform;
		m_posPresent = m_present.anchoredPosition3D;

		m_btmMenu = transform.Find("PanelBtm") as RectTransform;
		m_posBtmMenu = m_btmMenu.anchoredPosition3D;

		m_selectMode = transform.Find("SelectMode").GetComponent<SelectModeUI>();

		sbGiftGo = transform.Find("SBGift") as RectTransform;
		m_posSBGift = sbGiftGo.anchoredPosition3D;
	}

	public void Reset () {
		// Starts one panel width along x (sizeDelta.x), keeping the resting y and z; a 400-wide
		// panel starts at x = 400.
		m_present.anchoredPosition3D = new Vector3(m_present.sizeDelta.x, m_posPresent.y, m_posPresent.z);
		m_present.DOAnchorPos3D (m_posPresent, duration);

		// Starts at twice the resting x, so a resting x of 150 starts at 300; a resting x of 0
		// gives no horizontal slide.
		sbGiftGo.anchoredPosition3D = new Vector3(m_posSBGift.x * 2, m_posSBGift.y, m_posSBGift.z);
		sbGiftGo.DOAnchorPos3D (m_posSBGift, duration);

		// Touches are blocked for the slide. The timer lifts the block after the same duration,
		// then tells the guide system that the main UI was entered.
		GuideSystem.ShieldTouch();
		TimerUtil.In(duration, ()=>{
			GuideSystem.NoShieldTouch();
			vp_GlobalEvent<string,string>.Send("GuideSystemEventName","EnterUI", "mainUI");
		});
	}

	public void Play (TweenCallback action = null) {
		m_selectMode.PlayExitAnimation();
		m_present.DOAnchorPos3D (new Vector3(-m_present.sizeDelta.x, m_posSBGift.y, m_posSBGift.z), duration);
		// The callback is attached to the gift tween only; both tweens share one duration, so they
		// end together.
		if(action != null)
			sbGiftGo.DOAnchorPos3D (new Vector3(m_posSBGift.x * 2, m_posSBGift.y, m_posSBGift.z), duration).OnComplete(action);
		else
			sbGiftGo.DOAnchorPos3D (new Vector3(m_posSBGift.x * 2, m_posSBGift.y, m_posSBGift.z), duration);
	}

	public void PlayWeaponAnim () {
		m_selectMode.PlayExitAnimation();
	}

	public void ResetWeaponAnim () {
		m_selectMode.PlayEnterAnimation();
	}

	public void PlayButtomAnim (TweenCallback action = null) {
		m_present.DOAnchorPos3D (new Vector3(-m_present.sizeDelta.x, m_posPresent.y, m_posPresent.z), duration);
		if(action != null) 
			sbGiftGo.DOAnchorPos3D (new Vector3(m_posSBGift.x * 2, m_posSBGift.y, m_posSBGift.z), duration).OnComplete(action);
		else 
			sbGiftGo.DOAnchorPos3D (new Vector3(m_posSBGift.x * 2, m_posSBGift.y, m_posSBGift.z), duration);
	}

	/// <summary>
	/// Same slide-in as Reset, but without the touch shield or the guide event.
	/// </summary>
	public void RestButtomAnim () {
		m_present.anchoredPosition3D = new Vector3(m_present.sizeDelta.x, m_posPresent.y, m_posPresent.z);
		m_present.DOAnchorPos3D (m_posPresent, duration);

		sbGiftGo.anchoredPosition3D = new Vector3(m_posSBGift.x * 2, m_posSBGift.y, m_posSBGift.z);
		sbGiftGo.DOAnchorPos3D (m_posSBGift, duration);
	}
}
