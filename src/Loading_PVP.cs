/*
 * Loading scene for a PVP match. Awake caches the attacker and defender panel widgets, and Start
 * fills them from PVPData and frees memory. StartLoading shows the matchup for a fixed 3 seconds,
 * preloads enemy set 1 for play scenes, and then loads GlobalLevelData.m_nextScene asynchronously.
 * Tips come from the tips_pvp table and change at most once every 2.5 seconds. The SDK loading
 * screen is opened at start and reopened or closed on focus and pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;



public class Loading_PVP : MonoBehaviour
{
	private float time;
	private int nowFram;
	private AsyncOperation async;
	
	private AudioSource m_Audio;
	
	private Text _tips;
	private int m_first;
	
	private Text m_attackerName;
	private Text m_attackerCombatPower;    
	private Image m_attackerDivision;
    
	private Text m_defenderName;
	private Text m_defenderCombatPower;
	private Image m_defenderDivision;
	
	private int m_defenderUID;

	private bool m_isFocus;

	void Awake()
	{
		m_attackerName = transform.Find("Panel/AttackerImage/AttackerPanel/Name").GetComponent<Text>();
		m_attackerCombatPower = transform.Find("Panel/AttackerImage/AttackerPanel/CombatPower").GetComponent<Text>();
		m_attackerDivision = transform.Find("Panel/AttackerImage/AttackerPanel/DivisionImage").GetComponent<Image>();

		m_defenderName = transform.Find("Panel/DefenderImage/DefenderPanel/Name").GetComponent<Text>();
		m_defenderCombatPower = transform.Find("Panel/DefenderImage/DefenderPanel/CombatPower").GetComponent<Text>();
		m_defenderDivision = transform.Find("Panel/DefenderImage/DefenderPanel/DivisionImage").GetComponent<Image>();
	}
	
	// Use this for initialization
	void Start ()
	{
		// GetInfo needs the widgets cached in Awake, which Unity runs before Start.
		GetInfo();
		PauseGameManager.Instance().ResumeGame();
		time = 0;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		_tips = transform.Find("Panel/TextTip").GetComponent<Text>();
		
		m_first = 0;

		SdkManager.GetInstance().openGameLoading();
		StartCoroutine(StartLoading());
	}
	
	private void GetInfo()
	{
		// Each side's division is derived from its score and then mapped to a logo sprite.
		int attackerDivision = PVP_PublicMethod.GetDivision(PVPData.Instance.AttackerInfo.m_score);
		int defenderDivision = PVP_PublicMethod.GetDivision(PVPData.Instance.DefenderInfo.m_score);
		
		m_attackerName.text = PVPData.Instance.AttackerInfo.m_name;
		m_attackerCombatPower.text = PVPData.Instance.AttackerInfo.m_combatPower.ToString();
		m_attackerDivision.sprite = PVP_PublicMethod.GetDivisionLogo(attackerDivision);


		m_defenderName.text = PVPData.Instance.DefenderInfo.m_name;
		m_defenderCombatPower.text = PVPData.Instance.DefenderInfo.m_combatPower.ToString();
		m_defenderDivision.sprite = PVP_PublicMethod.GetDivisionLogo(defenderDivision);
	}
	
	void OnDestroy()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	IEnumerator StartLoading()
	{
		SetTimeAndWords();
		
		// A fixed delay keeps the matchup panel visible even when loading is quick.
		yield return new WaitForSeconds(3);
		
		if (GlobalLevelData.Instance.m_nextScene.IndexOf("PlayScene_") >= 0) {
			//加载下一个场景里的怪物
			int index = 1;
			// Always preloads enemy set 1 regardless of the level, then waits until Loaded reaches
			// 1.
			ResoucesLoading.Instance.LoadEnemy(index);
			while (ResoucesLoading.Instance.Loaded != 1) {
				time = SetTimeAndWords();
				yield return new WaitForEndOfFrame();
			}
		} else {
			SetTimeAndWords();
		}
		
		async = Application.LoadLevelAsync(GlobalLevelData.Instance.m_nextScene);
		
		// 禁止自动跳转
		async.allowSceneActivation = false;
		
		while (!async.isDone && async.progress < 0.9f) {
			time = SetTimeAndWords();
			yield return new WaitForEndOfFrame();
		}
		
		float _time = 0.9f;
		while (!async.isDone && _time < 0.99f) {
			_time += Time.deltaTime;
			time = SetTimeAndWords();
			yield return new WaitForEndOfFrame();
		}

		GlobalData.m_firtloading = false;

		async.allowSceneActivation = true;
		yield return async;
	}
	
	private float SetTimeAndWords()
	{		
		// A time of 0 means no tip has been shown yet, so the first call always sets one.
		if (time == 0 || Time.time - time > 2.5f) {		
			SetWords();	
			time = Time.time;
		}		
		return time;
	}
	
	private void SetWords()
	{		
		int index = UnityEngine.Random.Range(0, tips_pvp.Instance().num() - 1);
		
		_tips.text = tips_pvp.Instance().get(index, "tips_word");
	}
	void OnApplicationFocus(bool isFocus)//当unity程序获得或失去焦点时调用。
	{
		if (isFocus && !m_isFocus)
		{
			m_isFocus = isFocus;
			SdkManager.GetInstance().openGameLoading();
		}
		
		// m_isFocus ends false after every call, so each focus gain reopens the SDK loading
		// screen.
		m_isFocus = false;
	}

	void OnApplicationPause()
	{
		m_isFocus = false;
		SdkManager.GetInstance().closeGameLoading();
	}
}
