/*
 * Lazily created shared instance that owns the scripted camera, its CameraAction and the camera
 * animation root. CreateCamera must come first: it finds or builds the camera and loads the config
 * id. After that, playCameraAction and GetActionIsOver work on that same CameraAction. The camera
 * swap depends on SetRecoverCamera, and the animation stop depends on PlayCamAnimation.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraManager {
	
	private static CameraManager m_instance;
	
	public List<Transform> m_CameraTrans = new List<Transform>();
	
	public GameObject m_cameraObj;
	
	public Camera m_curCamera; 
	
	public Camera m_recoverCamera; 
	
	public CameraAction m_cameraAction;   

	public OrbitCamera m_OrbitCamera;

	private GameObject m_CameraAnimationRoot;
	
	public static CameraManager GetInstance()
	{
		if (m_instance == null)
		{
			m_instance = new CameraManager();
		}
		
		return m_instance;
	}
	
	/// <summary>
	/// With no camera given, the ConfigCamera prefab's child camera and CameraAction are used. With
	/// a camera given, a new CameraAction is added to its object on each call, and the one
	/// GetComponent finds is kept.
	/// </summary>
	public void CreateCamera(int _ID,Camera _camera = null)         
	{
		if (_camera == null)
		{
			// The ConfigCamera prefab is instantiated only once and reused, so later calls only
			// re-read its camera and CameraAction and load a new id.
			if (m_cameraObj == null)
				{		
		GameObject _object = Resources.Load("actor/common/ConfigCamera") as GameObject;
				m_cameraObj = Object.Instantiate(_object) as GameObject;
				}
			
			m_curCamera = m_cameraObj.GetComponentInChildren<Camera>();
		    m_cameraAction = m_cameraObj.GetComponentInChildren<CameraAction>();
		}
		else
		{
			m_curCamera = _camera;
			_camera.gameObject.AddComponent<CameraAction>();
			m_cameraAction = _camera.gameObject.GetComponent<CameraAction>();
		}
		
		if (m_cameraAction == null)
			LogSystem.Logger.LogError("m_cameraAction is null !!");
		
		initCameraAction (_ID); 
	}
	
	
	public void initCameraAction(int _ID)
	{
		m_cameraAction.InitCamera(_ID);
	}
	
	
	public void playCameraAction()
	{
		m_cameraAction.PlayAction();
	}

	/// <summary>
	/// A live CameraAction decides the answer through its end flag. Only without one does the
	/// result fall back to whether no animation root exists.
	/// </summary>
	public bool GetActionIsOver()
	{
		bool _bool = false;
		
		if (m_CameraAnimationRoot == null)
			_bool = true;
		
		if (m_cameraAction != null)	
			_bool = m_cameraAction.m_AcmeraAcionOver;
		
		return _bool;
	}
	
	/// <summary>
	/// Needs SetRecoverCamera first. Afterwards the two cameras are in opposite states: if the
	/// current camera was on, it turns off and the recover camera turns on, and the other way
	/// round.
	/// </summary>
	public void ChangeCamera()
	{
		m_recoverCamera.enabled = 	m_curCamera.enabled;
		
		m_curCamera.enabled = !m_curCamera.enabled;	
	}
	
	public void SetRecoverCamera(Camera _camera)
	{
		m_recoverCamera = _camera;
	}

	/// <summary>
	/// The previous root is destroyed even when _Trapos is null. In that case no new animation
	/// starts and m_OrbitCamera keeps its old value.
	/// </summary>
	public void PlayCamAnimation(string name, Transform _Trapos)
	{
		//播放新动画前先destroy掉之前的动画
		if(m_CameraAnimationRoot != null)
		{
			GameObject.Destroy (m_CameraAnimationRoot);
		}
		if(_Trapos != null)
		{
			GameObject _object = Resources.Load("Camera/CameraAnimationRoot") as GameObject;
			m_CameraAnimationRoot = Object.Instantiate(_object) as GameObject;
			
			m_CameraAnimationRoot.transform.position = _Trapos.position;
			m_CameraAnimationRoot.transform.eulerAngles = _Trapos.eulerAngles;
			
			m_OrbitCamera = m_CameraAnimationRoot.GetComponent<OrbitCamera>();
		    m_OrbitCamera.PlayAni(name);
		}
		
	}	
	//停止动画播放
	public void StopCamAnimation()
	{
		// Acts on the OrbitCamera from the last PlayCamAnimation call that was given a transform.
		m_OrbitCamera.StopAni();
	}
	//根据ID 获取摄相机动画文件
	public GameObject PlayCamAnimation(string id)
	{
		GameObject _camerAction = null;
		if (id != null)
		{
			// id is used as a Resources path, and the caller owns the returned instance.
			GameObject _object = Resources.Load(id) as GameObject;
			_camerAction = Object.Instantiate(_object) as GameObject;
		}
		return _camerAction;
	}	
}
