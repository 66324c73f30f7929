/*
 * Drives a menu of four gold-mode entry buttons: each is enabled only when the player meets a
 * configured hero level and the referenced level of mode group 1 is unlocked, and its label shows
 * the remaining free entries. Awake caches the widgets and wires each button to
 * GoldenStatic.EnterGoledn with its own mode type, which decides between starting the battle and
 * showing the purchase board. Refresh runs on enable, on every PLAYERDATACHANGE event and whenever
 * the app regains focus. OnDisable undoes the registrations made in OnEnable and clears any
 * pending GoldenStatic request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BestHTTP;
using System;
using LitJson;

public class GoldenCanvas:MonoBehaviour
{
	private Button m_goldButton;
	private Text m_goldText;

	private Button m_crackButton;
	private Text m_crackText;

	private Button m_zombieButton;
	private Text m_zombieText;

	private Button m_blastButton;
	private Text m_blastText;

	private GameObject m_crackLock;
	private GameObject m_zombieLock;
	private GameObject m_blastLock;

	private Transform m_trans;

	/// <summary>
	/// Finds children by fixed hierarchy paths. If any path is missing, Find returns null and the
	/// GetComponent call throws, so the prefab layout must match these strings.
	/// </summary>
	void Awake ()
	{
		m_trans = this.transform;

		m_goldButton = m_trans.Find ("Root/GoldButton").GetComponent<Button> ();
		m_goldText = m_trans.Find ("Root/GoldButton/Text").GetComponent<Text> ();

		m_crackButton = m_trans.Find ("Root/CrackButton").GetComponent<Button> ();
		m_crackText = m_trans.Find ("Root/CrackButton/Text").GetComponent<Text> ();

		m_zombieButton = m_trans.Find ("Root/ZombieButton").GetComponent<Button> ();
		m_zombieText = m_trans.Find ("Root/ZombieButton/Text").GetComponent<Text> ();

		m_blastButton = m_trans.Find ("Root/BlastButton").GetComponent<Button> ();
		m_blastText = m_trans.Find ("Root/BlastButton/Text").GetComponent<Text> ();

		m_crackLock = m_trans.Find ("Root/CrackButton/Lock").gameObject;
		m_zombieLock = m_trans.Find ("Root/ZombieButton/Lock").gameObject;
		m_blastLock = m_trans.Find ("Root/BlastButton/Lock").gameObject;

		m_goldButton.onClick.AddListener (EnterGoldenFactory);
		m_crackButton.onClick.AddListener (EnterCrackShoot);
		m_zombieButton.onClick.AddListener (EnterGoldenZombie);
		m_blastButton.onClick.AddListener (EnterGoldenBlast);

	}

	void OnEnable ()
	{
		AdVedioCallBack.Instance.ShowDelayFullScreen ("14");  //金币关卡广告
		Refresh ();
		// Each registration is paired with an Unregister call in OnDisable, so the handlers stop
		// firing while the menu is hidden or after it is destroyed.
		vp_TargetEvent.Register (m_trans, EventName.MAINMENUBACK,  OnBackMain);
		vp_GlobalEvent.Register (EventName.PLAYERDATACHANGE, Refresh);
	}

	void OnDisable ()
	{
		vp_TargetEvent.Unregister (m_trans, EventName.MAINMENUBACK,  OnBackMain);
		vp_GlobalEvent.Unregister (EventName.PLAYERDATACHANGE, Refresh);
		// Detaches the callback of any stored request, so a late reply cannot act on a menu that
		// is no longer shown.
		GoldenStatic.emptyRequest ();
	}

	void OnBackMain ()
	{
		MainFunc.back ();
	}

	/// <summary>
	/// The four blocks read their unlock rules from golden_mode rows 101 to 104, in the same order
	/// as E_Golden1 to E_Golden4. The player level is compared against a float threshold, so a
	/// value such as 5.0 unlocks at level 5.
	/// </summary>
	private void Refresh ()
	{
		//金币装置
		float herolevel = golden_mode.Instance ().getFloatById (101.ToString(), "lock_hero_level");
		int level = golden_mode.Instance ().getIntById (101.ToString(), "lock_level");

		if (PlayerDataManager.GetInstance ().GetPlayerLevel () >= herolevel && SaveManager.Instance.ModeGroup [1].GetlevelIsUnlock (level)) {
			m_goldButton.interactable = true;
			// The gold button has no lock overlay, unlike the other three, so only its
			// interactable state and its label change.
			m_goldText.text = "" + SaveManager.Instance.LoadGoldenTimes (EN_MODETYPE.E_Golden1);
		} else {
			m_goldButton.interactable = false;
			m_goldText.gameObject.SetActive (false);
		}

		//幻影追击
		herolevel = golden_mode.Instance ().getFloatById (102.ToString(), "lock_hero_level");
		level = golden_mode.Instance ().getIntById (102.ToString(), "lock_level");

		if (PlayerDataManager.GetInstance ().GetPlayerLevel () >= herolevel && SaveManager.Instance.ModeGroup [1].GetlevelIsUnlock (level)) {
			m_crackButton.interactable = true;
			m_crackLock.SetActive (false);
			m_crackText.text = "" + SaveManager.Instance.LoadGoldenTimes (EN_MODETYPE.E_Golden2);
		} else {
			m_crackButton.interactable = false;
			m_crackLock.SetActive (true);
			m_crackText.gameObject.SetActive (false);
		}

		//丧尸潮
		herolevel = golden_mode.Instance ().getFloatById (103.ToString(), "lock_hero_level");
		level = golden_mode.Instance ().getIntById (103.ToString(), "lock_level");

		if (PlayerDataManager.GetInstance ().GetPlayerLevel () >= herolevel && SaveManager.Instance.ModeGroup [1].GetlevelIsUnlock (level)) {
			m_zombieButton.interactable = true;
			m_zombieLock.SetActive (false);
			m_zombieText.text = "" + SaveManager.Instance.LoadGoldenTimes (EN_MODETYPE.E_Golden3);
		} else {
			m_zombieButton.interactable = false;
			m_zombieLock.SetActive (true);
			m_zombieText.gameObject.SetActive (false);
		}

		//极限反击
		herolevel = golden_mode.Instance ().getFloatById (104.ToString(), "lock_hero_level");
		level = golden_mode.Instance ().getIntById (104.ToString(), "lock_level");

		if (PlayerDataManager.GetInstance ().GetPlayerLevel () >= herolevel && SaveManager.Instance.ModeGroup [1].GetlevelIsUnlock (level)) {
			m_blastButton.interactable = true;
			m_blastLock.SetActive (false);
			m_blastText.text = "" + SaveManager.Instance.LoadGoldenTimes (EN_MODETYPE.E_Golden4);
		} else {
			m_blastButton.interactable = false;
			m_blastLock.SetActive (true);
			m_blastText.gameObject.SetActive (false);
		}


		//第一次刷新为1
		if (DateTime.Now.Date != SaveManager.Instance.LoadGoldenTimesEnterTime (EN_MODETYPE.E_Golden1).Date) {
			m_goldText.text = "1";
		}
		if (DateTime.Now.Date != SaveManager.Instance.LoadGoldenTimesEnterTime (EN_MODETYPE.E_Golden2).Date) {
			m_crackText.text = "1";
		}
		if (DateTime.Now.Date != SaveManager.Instance.LoadGoldenTimesEnterTime (EN_MODETYPE.E_Golden3).Date) {
			m_zombieText.text = "1";
		}
		if (DateTime.Now.Date != SaveManager.Instance.LoadGoldenTimesEnterTime (EN_MODETYPE.E_Golden4).Date) {
			m_blastText.text = "1";
		}
	}


	void EnterGoldenFactory ()
	{
		GoldenStatic.EnterGoledn (EN_MODETYPE.E_Golden1);
	}

	void EnterCrackShoot ()
	{
		GoldenStatic.EnterGoledn (EN_MODETYPE.E_Golden2);
	}

	void EnterGoldenZombie ()
	{
		GoldenStatic.EnterGoledn (EN_MODETYPE.E_Golden3);
	}

	void EnterGoldenBlast ()
	{
		GoldenStatic.EnterGoledn (EN_MODETYPE.E_Golden4);
	}

	/// <summary>
	/// Regaining focus re-runs Refresh, so the counts and the day check reflect the current date
	/// after the app was in the background.
	/// </summary>
	void OnApplicationFocus (bool isFocus)
	{
		if (isFocus) {
			Refresh ();
		}
	}



}
