/*
 * Fills the pause screen's title and its three objective markers for the current game mode. Awake
 * runs before the first OnEnable. In endless, golden and async PvP play it hides the three award
 * images. In adventure mode it caches the image and text components, reads each objective's type
 * and target value from the level table, and sets the level name as the title. Each time the
 * screen is enabled, the title is rebuilt for the non-adventure modes, while adventure mode marks
 * each objective as met or not.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMissionManager : MonoBehaviour {

	/// <summary>
	/// Sprites shown on an objective marker when its mission is finished or not.
	/// </summary>
	[SerializeField] Sprite m_sucessImage;
	[SerializeField] Sprite m_failImage;

	Image m_awardOne;
	Image m_awardTwo;
	Image m_awardThree;
	Text m_awardTextOne;
	Text m_awardTextTwo;
	Text m_awardTextThree;

	/// <summary>
	/// Objective types and target values are read once in Awake; showMission passes each pair to
	/// MissionInfo.isFinishMission.
	/// </summary>
	int m_awardOneType;
	int m_awardTwoType;
	int m_awardThreeType;

	float m_awardOneValue;
	float m_awardTwoValue;
	float m_awardThreeValue;
	Text m_title;

	void Awake () {
		m_title = transform.parent.Find("title").GetComponent<Text>();
		// Award fields are set only in the adventure branch, so showMission needs the mode to
		// still be adventure when the screen is enabled.
		if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite 
			|| GlobalLevelData.Instance.IsGolden()
			|| GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn) {
			transform.Find("award_1").gameObject.SetActive(false);
			transform.Find("award_2").gameObject.SetActive(false);
			transform.Find("award_3").gameObject.SetActive(false);
		} else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure) {
			m_awardOne = transform.Find("award_1").GetComponent<Image>();
			m_awardTwo = transform.Find("award_2").GetComponent<Image>();
			m_awardThree = transform.Find("award_3").GetComponent<Image>();

			m_awardTextOne = m_awardOne.transform.Find("awardText").GetComponent<Text>();
			m_awardTextTwo = m_awardTwo.transform.Find("awardText").GetComponent<Text>();
			m_awardTextThree = m_awardThree.transform.Find("awardText").GetComponent<Text>();

			// Each read looks up the adventure level id from the current level number; columns
			// obj_1 to obj_3 match the three markers.
			m_awardOneType = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_1_type");
			m_awardTwoType = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_2_type");
			m_awardThreeType = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_3_type");
			m_awardOneValue = level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_1_param");
			m_awardTwoValue = level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_2_param");
			m_awardThreeValue = level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "obj_3_param");
			m_title.text = level.Instance().getById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "name");
		}
	}

	void OnEnable () {
		if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite) {
			// The title is localized prefix text, then the scroll level count plus one, then
			// suffix text; a count of 4 shows 5.
			m_title.text = string.Format(ChooseTextHandle.getFontContent(725) + "{0}" + ChooseTextHandle.getFontContent(726), (int)GlobalLevelData.Instance.GetScrollLevelCount() + 1);
		} else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1) {
			m_title.text = string.Format(ChooseTextHandle.getFontContent(727) + "{0}" + ChooseTextHandle.getFontContent(726), (int)GlobalLevelData.Instance.GetScrollLevelCount() + 1);
		} else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden2) {
			m_title.text = string.Format(ChooseTextHandle.getFontContent(728) + "{0}" + ChooseTextHandle.getFontContent(726), (int)GlobalLevelData.Instance.GetScrollLevelCount() + 1);
		} else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden3) {
			m_title.text = string.Format(ChooseTextHandle.getFontContent(729) + "{0}" + ChooseTextHandle.getFontContent(726), (int)GlobalLevelData.Instance.GetScrollLevelCount() + 1);
		} else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden4) {
			m_title.text = string.Format(ChooseTextHandle.getFontContent(730) + "{0}" + ChooseTextHandle.getFontContent(726), (int)GlobalLevelData.Instance.GetScrollLevelCount() + 1);
		} else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden5) {
			// This mode shows a fixed localized title with no count.
			m_title.text = string.Format(ChooseTextHandle.getFontContent(731));
		} else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn) {
			m_title.text = string.Format(ChooseTextHandle.getFontContent(732) + "{0}" + ChooseTextHandle.getFontContent(733), (int)GlobalLevelData.Instance.GetScrollLevelCount() + 1);
		} else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure) {
			// Adventure mode's title was already set in Awake, so only the markers are refreshed
			// here.
			showMission();
		}
	}

	void showMission () {
		// A marker gets the success sprite when its objective is met, and the fail sprite
		// otherwise.
		if (MissionInfo.isFinishMission(m_awardOneType, m_awardOneValue)) {
			m_awardOne.sprite = m_sucessImage;
		} else {
			m_awardOne.sprite = m_failImage;
		}

		if (MissionInfo.isFinishMission(m_awardTwoType, m_awardTwoValue)) {
			m_awardTwo.sprite = m_sucessImage;
		} else {
			m_awardTwo.sprite = m_failImage;
		}

		if (MissionInfo.isFinishMission(m_awardThreeType, m_awardThreeValue)) {
			m_awardThree.sprite = m_sucessImage;
		} else {
			m_awardThree.sprite = m_failImage;
		}

		// Descriptions come from the level number and the objective index 1 to 3, in marker order.
		m_awardTextOne.text = MissionInfo.GetMissionInfo((int)GlobalLevelData.Instance.levelNum, 1);
		m_awardTextTwo.text = MissionInfo.GetMissionInfo((int)GlobalLevelData.Instance.levelNum, 2);
		m_awardTextThree.text = MissionInfo.GetMissionInfo((int)GlobalLevelData.Instance.levelNum, 3);
	}

}
