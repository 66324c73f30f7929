/*
 * Drives a scripted camera move on a child camera that starts as a copy of the main camera.
 * InitCamera reads one config row by id into the fields and picks the target object. PlayAction
 * then enables the camera, sets when the sequence counts as over, and hands delayed move, rotate
 * and FOV steps to TimerUtil.In. Each step snaps for type 2, animates in a coroutine for type 1,
 * and does nothing for type 0. The fade coroutines share m_FadeDir and m_curFadeAlpha and write to
 * the background Image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LogSystem;

public class CameraAction : MonoBehaviour {
	
	int m_ID;
	
	// 是否生效
	int m_Enable;
	
	// 目标类型
	int m_targetObj;
	
	// 移动速度
	float m_moveSpeed ;
	
	// 移动方式 
	int m_moveType;
	
	// 移动延迟
	float m_moveDelay;
	
	// 目标FOV
	float m_TargetFOV;
	
	// Change Time
	float m_ChangeTime;
	/// <summary>
	/// Chooses how the FOV changes: 0 leaves it alone, 1 animates over m_ChangeTime, and 2 snaps to
	/// m_TargetFOV.
	/// </summary>
	int m_ChangeType;
	
	// FOV Change Time
	float m_ChangeDelay;
	
	// 朝向速度
	float m_rotateSpeed;
	
	// 朝向方式
	 int m_rotateType;
	
	// 朝向延迟
	float m_rotateDelay;
	
	// 淡入时间
	float m_FadeIn; 
	
	// 淡出时间
	float m_FadeOut;
	
	// 运镜结束
	float m_disenableTime;
	 
	/// <summary>
	/// Object whose position and rotation the move and rotate steps head for. When it is null,
	/// those steps do nothing.
	/// </summary>
	GameObject m_TarGameObject;

	Camera m_camera;

	Quaternion m_targetRotation;		//rotate camera


	//fade
	Color m_color;
	Image m_backImage;
	/// <summary>
	/// Sign of each alpha step: 1 while fading in, -1 while fading out.
	/// </summary>
	int m_FadeDir = 1;
	/// <summary>
	/// Starts at 0, so the first fade-in begins fully transparent.
	/// </summary>
	float m_curFadeAlpha;              
	
	// 运镜结束
	public bool m_AcmeraAcionOver;                  
	
	/// <summary>
	/// Copies the main camera's rotation, position and FOV, so the scripted camera takes over from
	/// the same view without a jump. Camera.main must exist when this component wakes.
	/// </summary>
	void Awake()
	{
		m_camera  = GetComponentInChildren<Camera>();
		m_camera.transform.eulerAngles = Camera.main.transform.eulerAngles;
		m_camera.transform.position = Camera.main.transform.position;
		m_camera.fieldOfView = Camera.main.fieldOfView;
		
		m_backImage = GetComponentInChildren<Image>();
		m_color = GUI.color;
	}
	
	void OnDestroy()
	{
		
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
	
	}
	/// <summary>
	/// Reads every setting for the id from CameraConfig, using the id as a string key, and then
	/// resolves the target.
	/// </summary>
	void LoadCameraConfig(int _ID)
	{
		// 是否生效
		m_Enable = CameraConfig.Instance().getIntById(_ID.ToString(),"Enable"); 
		
		// 目标类型
		m_targetObj = CameraConfig.Instance().getIntById(_ID.ToString(),"targetObj"); 
		
		// 移动速度
		m_moveSpeed = CameraConfig.Instance().getFloatById(_ID.ToString(),"moveSpeed");
		
		// 移动方式 
		m_moveType = CameraConfig.Instance().getIntById(_ID.ToString(),"moveType");
		
		// 移动延迟
		m_moveDelay = CameraConfig.Instance().getFloatById(_ID.ToString(),"moveDelay");
		
		// 目标FOV
		m_TargetFOV = CameraConfig.Instance().getFloatById(_ID.ToString(),"TargetFOV");
		
		// Change Time
		m_ChangeTime = CameraConfig.Instance().getFloatById(_ID.ToString(),"ChangeTime");
		m_ChangeType = CameraConfig.Instance().getIntById(_ID.ToString(),"ChangeType");
		
		// FOV Change Time
		m_ChangeDelay = CameraConfig.Instance().getFloatById(_ID.ToString(),"ChangeDelay");
		
		// 朝向方式
		m_rotateType = CameraConfig.Instance().getIntById(_ID.ToString(),"rotateType");
		
		// 朝向速度
		m_rotateSpeed = CameraConfig.Instance().getFloatById(_ID.ToString(),"rotateSpeed");
		// 朝向延迟
		m_rotateDelay = CameraConfig.Instance().getFloatById(_ID.ToString(),"rotateDelay");
		
		// 淡入时间
		m_FadeIn = CameraConfig.Instance().getFloatById(_ID.ToString(),"FadeIn");
		
		// 淡出时间
		m_FadeOut = CameraConfig.Instance().getFloatById(_ID.ToString(),"FadeOut");
		
		
		// 运镜结束
		m_disenableTime = CameraConfig.Instance().getFloatById(_ID.ToString(),"disenableTime");

		// Enable 0 targets the main camera. Enable 1 looks up an object named "Cam_" plus
		// targetObj, so targetObj 3 gives "Cam_3". Any other value except -1 sets no target.
		switch(m_Enable)
		{
			case -1:
			// Enable -1 stops here and keeps whatever target an earlier load set.
			return;
			case 0:
				m_camera.transform.eulerAngles = Camera.main.transform.eulerAngles; 
				m_TarGameObject = Camera.main.transform.gameObject;
				break;
			case 1:
				m_TarGameObject = GameObject.Find("Cam_"+m_targetObj);
			if (m_TarGameObject == null)
				LogSystem.Logger.LogWarning("get Cam_ failed !");
				break;
			default:
				
				break;
		}
		
	}
	/// <summary>
	/// Must run before PlayAction, because it loads the fields that PlayAction and the delayed
	/// steps read. It leaves the scripted camera disabled, at the main camera's FOV, until
	/// PlayAction turns it on.
	/// </summary>
	public void InitCamera(int _ID)
	{
		LoadCameraConfig(_ID);

		switch(m_Enable)
		{
			case -1:
			LogSystem.Logger.LogWarning("DisAble !");
			return;
			case 0:
				m_camera.transform.eulerAngles = Camera.main.transform.eulerAngles; 
			break;
			case 1:
			break;
			default:
				
			break;
		}
		// The zoom starts from the main camera's FOV.
		m_camera.fieldOfView = Camera.main.fieldOfView;
		// 禁用相机
		m_camera.enabled = false;
		
		// The background image stays on when at least one fade time is zero or more.
		if (m_FadeIn < 0 && m_FadeOut < 0)
			m_backImage.enabled = false;
		
	}
	
	/// <summary>
	/// Runs as the TimerUtil callback at the end time and raises the flag that
	/// CameraManager.GetActionIsOver reads.
	/// </summary>
	void Disablecamera()
	{
		m_camera.enabled = false;
		m_AcmeraAcionOver = true;
	}
	
	public void PlayAction()
	{
		switch(m_Enable)
		{
			case -1:
			LogSystem.Logger.LogWarning("DisAble !");
			return;
			case 0:
			break;
			case 1:
			break;
			default:
				break;
		}

		// With a positive end time, the action counts as running until Disablecamera fires.
		// Otherwise it is reported over at once and the camera stays enabled.
		if (m_disenableTime > 0)
		{
			m_AcmeraAcionOver = false;
			TimerUtil.In(m_disenableTime, Disablecamera);			                              
		}
		else
		{
			m_AcmeraAcionOver = true;
		}

		m_camera.enabled = true;

		// Each step has its own delay, so move, turn and zoom can overlap or follow one another.
		TimerUtil.In(m_moveDelay, DelayMoveAction);
		TimerUtil.In(m_rotateDelay, DelayRotateAction);
		TimerUtil.In(m_ChangeDelay, DelayFovAction);
	}

	void DelayMoveAction()
	{
		if (m_TarGameObject == null)
				return;
		MoveToTarget(m_TarGameObject.transform.position,m_moveType, m_moveSpeed); 
	}

	void DelayRotateAction()
	{
		if (m_TarGameObject == null)
				return;				
			            RotateToTarget(m_TarGameObject.transform,m_rotateType ,m_rotateSpeed); 
	}

	void DelayFovAction()
	{
		FovToTarget(m_TargetFOV,m_ChangeType, m_ChangeTime);
	}
	
    /// <summary>
    /// _time acts as a speed here: type 1 covers the fraction Time.deltaTime * _time of the
    /// remaining distance each frame.
    /// </summary>
    public void MoveToTarget(Vector3 _target,int _type,float _time = 0)
	{
				
		switch(_type)
		{
			case 0:
				return ;
			case 1:
				StartCoroutine(MoveCamera(_target,_time));	
				break;
			case 2:
				m_camera.transform.position = _target;
				break;
		}
		
	}

	
	/// <summary>
	/// Eases toward the target with a shrinking step and stops within 0.05 units. The target
	/// position is fixed when the coroutine starts, so later moves of the target object are not
	/// followed.
	/// </summary>
	IEnumerator MoveCamera(Vector3 _targetPosition,float _time)     //Move Camera
	{
		while (Vector3.Distance(_targetPosition, m_camera.transform.position) > 0.05f)
		{
			m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, _targetPosition, Time.deltaTime * _time);

			yield return null;
		}
	}
	
	
	    /// <summary>
	    /// Type 2 copies the target's Euler angles at once. Type 1 eases toward the target
	    /// transform's current rotation on every frame.
	    /// </summary>
	    public void RotateToTarget(Transform _target,int _type,float _time = 0)
		{
				
		switch(_type)
		{
			case 0:
				return ;
			case 1:
				StopCoroutine("RorateCamera");	
				StartCoroutine(RorateCamera(_target,_time));		
			break;
			case 2:
		        m_camera.transform.eulerAngles = _target.eulerAngles;
				break;
		}
		

	}
	
	
	IEnumerator RorateCamera(Transform _target,float _time)     //Rorate Camera
	{
		// The end test compares the angle between the two rotations, and a rotate speed of zero
		// or less ends the turn at once.
		while (_time > 0 && Quaternion.Angle(m_camera.transform.rotation, _target.rotation) > 1)
		{
			m_camera.transform.rotation = Quaternion.Lerp(m_camera.transform.rotation, _target.rotation,Time.deltaTime * _time );

			yield return null;
		}
	}

	public void CameraFadeIn()
	{
		m_FadeDir = 1;
		StartCoroutine(FadeCamera(1.0f));
	}

	public void CameraFadeOut()
	{
		m_FadeDir = -1;
		StartCoroutine(FadeCamera(0));
	}

	/// <summary>
	/// Each frame the colour comes from GUI.color with only alpha replaced, so the image's tint
	/// follows GUI.color. The clamp lets the last step land exactly on 0 or 1, which the != test
	/// needs in order to end.
	/// </summary>
	IEnumerator FadeCamera(float _target)
	{
		// Each frame alpha moves 0.1 in m_FadeDir, kept within 0..1, and the loop stops once it
		// reaches the target (1 or 0).
		while ( m_curFadeAlpha != _target )
		{
			m_color = GUI.color;

			m_curFadeAlpha = Mathf.Clamp01(m_curFadeAlpha + m_FadeDir * 0.1f);
			m_color.a = m_curFadeAlpha;
			m_backImage.color = m_color;
			yield return null;
		}
	}

	/// <summary>
	/// _down and _up bound the FOV range between the current and target values. The sign of _speed
	/// gives the direction of the change.
	/// </summary>
	void FovToTarget(float _TargetFOV,int _ChangeType,float _ChangeTime = 0)
	{
		float _down;
		float _up;
		float _speed = 1;
		if (_TargetFOV > m_camera.fieldOfView)
		{
			_up = _TargetFOV;
			_down = m_camera.fieldOfView;
		}
		else
		{
			_up = m_camera.fieldOfView;
			_down = _TargetFOV;						
			_speed = -1;
		}
		// For example, going from 60 to 40 over 2 seconds gives -1 * 20 / 2 = -10.
		_speed = _speed * (_up - _down)/_ChangeTime ;
		
		switch(_ChangeType)
		{
			case 0:
				return ;
			case 1:
				StartCoroutine(CameraMoveFov( _TargetFOV,  _speed,  _ChangeTime,  _down,  _up, 0.0f));		
			break;
			case 2:
		        m_camera.fieldOfView = _TargetFOV;
				break;
		}
		

	}

	/// <summary>
	/// The delay wait applies only when the FOV narrows, and FovToTarget passes 0 for it. Each
	/// frame the FOV is kept within _down.._up. After _time seconds it is set exactly to the
	/// target, so frame timing cannot leave it short.
	/// </summary>
	IEnumerator CameraMoveFov(float _targetFov,float _speed,float _time,float _down,float _up,float _delay)
	{
		float temp = m_camera.fieldOfView;
		if (temp > _targetFov)    //FadeIn
		{
			while (_delay>0)
			{

				_delay -= Time.deltaTime;
				yield return null;
			}
		}
		float remain = _time;
		while (remain>0)
		{

			remain -= Time.deltaTime;
			temp += _speed*Time.deltaTime/_time;

			temp = Mathf.Clamp(temp, _down, _up);
			m_camera.fieldOfView = temp ;

			yield return null;
		}
		m_camera.fieldOfView = _targetFov;

	}
}
