/*
 * Runs the loading scene. It frees memory, then does one of three things depending on the target:
 * preloads enemy resources for a play level, reads the CSV config tables and effects on the first
 * run, or does nothing extra. Finally it loads GlobalLevelData.m_nextScene asynchronously.
 * Throughout, SetTimeAndWords swaps the tip text at most once every 2.5 seconds, picking
 * sequential tips while progress is shown and random ones otherwise. The SDK loading screen is
 * opened at start and reopened or closed on focus and pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;



public class Loading : MonoBehaviour
{

	private float time;
	private int nowFram;
	private AsyncOperation async;
	
	private AudioSource m_Audio;

	private Text _tips;
	private int m_first = 0;

	private bool m_isFocus;
	// Use this for initialization
	void Start ()
	{
		PauseGameManager.Instance ().ResumeGame ();
		time = 0;
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();


		_tips = transform.Find ("Panel/TextTip").GetComponent<Text> ();
		m_first = 0;
		if (GlobalLevelData.Instance.m_curScene == "TitleScene") {
			SetEnterWords (m_first);
		}

		SdkManager.GetInstance ().openGameLoading ();
		StartCoroutine (StartLoading ());
	}
	
	void OnDestroy ()
	{
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	IEnumerator StartLoading ()
	{	
		bool showProgress = false;
		if (GlobalLevelData.Instance.m_nextScene.IndexOf ("PlayScene_") >= 0) {
			
			SdkManager.GetInstance ().sdkData ();
			vp_GlobalEvent<string,string>.Send ("GuideSystemEventName", "EnterLevel", "" + GlobalLevelData.Instance.levelNum);
			
			GuideStateManager.Instance ().LevelStartClearState ();
			GuideSystem.Instance ().ClearLevelData ();
			//加载下一个场景里的敌人
			int index = GlobalLevelData.Instance.GetLoadIdx ();
			// Removes the previously preloaded enemy set only when the new level needs a different
			// one, so replaying the same level reuses the loaded resources.
			if (index != ResoucesLoading.Instance.PreLoadIdx) {
				ResoucesLoading.Instance.RemoveEnemy (ResoucesLoading.Instance.PreLoadIdx);
			}
			
			ResoucesLoading.Instance.PreLoadIdx = index;
			ResoucesLoading.Instance.LoadEnemy (index);
			
			showProgress = true;
			SetTimeAndWords (showProgress);
			// Loaded reaching 1 marks the end of the enemy preload. Until then the coroutine
			// yields every frame while the tips keep rotating.
			while (ResoucesLoading.Instance.Loaded != 1) {
				time = SetTimeAndWords (showProgress);
				yield return new WaitForEndOfFrame ();
			}
		} else if (GlobalData.m_firtloading) {
			showProgress = true;
			yield return StartCoroutine (LoadCsv1 ());
			yield return StartCoroutine (LoadCsv2 ());
			yield return StartCoroutine (LoadPre ());
			SetTimeAndWords (showProgress);
		} else {
			SetTimeAndWords (showProgress);
		}
		
		async = Application.LoadLevelAsync (GlobalLevelData.Instance.m_nextScene);
		
		// 禁止自动跳转
		async.allowSceneActivation = false;
		
		while (!async.isDone && async.progress < 0.9f) {
			time = SetTimeAndWords (showProgress);
			yield return new WaitForEndOfFrame ();
		}
		
		float _time = 0.9f;
		// Holds the finished load a little longer: _time starts at 0.9 and grows by each frame's
		// deltaTime. At 60 fps, about six frames (0.09 seconds) pass before the scene is
		// activated.
		while (!async.isDone && _time < 0.99f) {
			_time += Time.deltaTime;
			time = SetTimeAndWords (showProgress);
			yield return new WaitForEndOfFrame ();
		}
		// Cleared before activation, so later loadings take the other branches and the tip source
		// switches.
		GlobalData.m_firtloading = false;
		// 可以自动跳转
		async.allowSceneActivation = true;
		yield return async;
	}

	IEnumerator LoadPre ()
	{
		ResoucesLoading.Instance.LoadPre ();
		while (ResoucesLoading.Instance.LoadedEffect != ResoucesLoading.Instance.EffectCount) {
			SetTimeAndWords (true);
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForEndOfFrame ();
	}

	IEnumerator LoadCsv1 ()
	{
		string[] csvArr = new string[] {
			"tips",
			"initial_info",
			"tips_first",
			"item_shop",
			"cost",
			"items",
			"level",
			"level_all",
			"endless_level",
			"endless_level_all",
			"level_module"
		};

		// Reading one table per frame lets the tip text refresh between reads.
		for (int i = 0; i < csvArr.Length; i++) {
			SetTimeAndWords (true);
			ConfigManager.GetCsvData (csvArr [i]);
			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator LoadCsv2 ()
	{
		string[] csvArr = new string[] {
			"drop",
			"enemy",
			"enemyAI",
			"wpn_up",
			"wpnConfig",
			"equip_up",
			"guide",
			"reward",
			"cost",
			"PREFEB_ENEMY1_CONFIG",
			"PREFEB_ENEMY2_CONFIG",
			"StateTranslate"
		};
		
		for (int i = 0; i < csvArr.Length; i++) {
			SetTimeAndWords (true);
			ConfigManager.GetCsvData (csvArr [i]);
			yield return new WaitForEndOfFrame ();
		}
	}

	private float SetTimeAndWords (bool showProgress)
	{		
		// A time of 0 means no tip has been shown yet. m_first advances on each change, so the
		// sequential tips step through their tables.
		if (time == 0 || Time.time - time > 2.5f) {	
			if (showProgress) {		
				if(GlobalData.m_firtloading){
					SetEnterWords(m_first);
					m_first++;
				}else{
					SetFirstWords (m_first);
					m_first++;
				}
			} else {
				SetOtherWords (m_first);
				m_first++;
			}
			time = Time.time;
		}		
		return time;
	}

	private void SetOtherWords (int i)
	{
		int rand = 0;
		rand = UnityEngine.Random.Range (0, tips.Instance ().num ());

		_tips.text = tips.Instance ().get (rand, "tips_word");
	}

	private void SetFirstWords (int i)
	{		
		// Clamps the index into the table. With 3 tips and i = 5 this gives 2, so the last tip
		// stays. An empty table gives -1, which is raised to 0.
		i = Mathf.Min (tips_first.Instance ().num () - 1, i);
		i = Mathf.Max (i, 0);
		_tips.text = tips_first.Instance ().get (i, "tips_word");
	}
	
	private void SetEnterWords (int i)
	{		
		i = Mathf.Min (tips_enter.Instance ().num () - 1, i);
		i = Mathf.Max (i, 0);
		_tips.text = tips_enter.Instance ().get (i, "tips_word");
	}

	void OnApplicationFocus (bool isFocus)//当unity程序获得或失去焦点时调用。
	{

		// m_isFocus is reset to false after every call, so each focus gain reopens the SDK loading
		// screen.
		if (isFocus && !m_isFocus) {
			m_isFocus = isFocus;
			SdkManager.GetInstance ().openGameLoading ();
		}
		m_isFocus = false;
	}

	void OnApplicationPause ()
	{
		m_isFocus = false;
		SdkManager.GetInstance ().closeGameLoading ();
	}
}
