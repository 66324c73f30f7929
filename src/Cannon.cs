/*
 * Runs an automated turret that sweeps back and forth, picks the nearest active enemy and fires
 * when that enemy is inside its attack area. Awake sets up the muzzle effect, the Shooter and the
 * default weapon, whose attack angle and range come from the item_use table. Outside code steps
 * the turret through ChangeCannonState, one state per call: Scan sweeps and stores the found
 * target, Aim turns the turret toward it, and Fire shoots through the Shooter. The scan flag,
 * stored target and enemy list carry state between these calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cannon : MonoBehaviour
{
    public Transform m_transform;    
    public Transform m_CannonTransform;
    public Transform m_Turrettransform;
    public Transform m_Targettransform;
	public Transform m_scanTarget;
	public Vector3 m_ScanLimitUD;
	public Vector3 m_ScanLimitLF;
	public float m_CurScanAngle;
	
	private GameDefine.CannonState m_state;
	
	public bool m_IsCheckedtarget;
	
	private float m_atkAngle;
	private float m_atkDis;
    private Shooter m_shooter;
	private WeaponData m_weaponData;
	private bool m_loaded = false;
	
	//激光枪
	private LaserOwer m_laserOwner;
	private RightHand m_rhand;
	private ItemUseData m_itemData;
	
	private int m_cannonType;

	static string DEFAULT_ITEMID = "801";
	
	public bool Loaded
	{
		get{ return m_loaded; }
		set{ m_loaded = value; }
	}
	
	public WeaponData WeaponData
	{
		get { return m_weaponData; }
		set { m_weaponData = value; }
	}
	
	public ItemUseData ItemData
	{
		get { return m_itemData; }
		set { m_itemData = value; }
	}
	
	public int CannonType
	{
		get { return m_cannonType; }
		set { m_cannonType = value; }
	}
	
    void Awake()
	{
		m_transform = transform;
		// The object's layer doubles as the cannon type.
		m_cannonType = gameObject.layer;
		m_rhand = GetComponentInChildren<RightHand>();
		// The laser effect, Shooter and weapon data are set up only when a RightHand child is
		// found. Later code checks m_rhand or m_shooter before using them.
		if(m_rhand)
		{
			GameObject laserObj = Instantiate(Resources.Load("effect/ef_gunfire"), m_rhand.transform.position, m_rhand.transform.rotation) as GameObject;
			laserObj.transform.SetParent(m_rhand.transform);
			// Fixed offset and tilt of the effect relative to the hand.
			laserObj.transform.localPosition = new Vector3(0, -0.679f, 0.09f);
			laserObj.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
			laserObj.transform.localScale = Vector3.one;
			m_laserOwner = laserObj.GetComponentInChildren<LaserOwer>();
			m_shooter = GetComponentInChildren<Shooter>();
		}

		m_CannonTransform=transform;
		// The scan and aim code rotate this child, found by its path.
		m_Turrettransform=m_CannonTransform.FindChild("m010_cannon/up");
		m_Targettransform=null;
		
		SetBehavior();
		
		CreateWeapon();
    }
	
	/// <summary>
	/// Must run before SetNewWeapon, which reuses m_itemData and m_weaponData instead of creating
	/// them.
	/// </summary>
	void CreateWeapon()
	{
		m_loaded = true;
		m_itemData = new ItemUseData();
		m_itemData.LoadDataById(DEFAULT_ITEMID);
		
		// The attack angle (full width, in degrees) and the range feed CheckTargetInTriangleArea.
		m_atkAngle = item_use.Instance().getFloatById(m_itemData.Item_ID,"atk_angle");
		m_atkDis = item_use.Instance().getFloatById(m_itemData.Item_ID,"item_range");
		
		if(m_rhand)
		{
			m_weaponData = new WeaponData();	
			// The item's shot_wpn column gives the weapon id loaded into WeaponData.
			m_weaponData.LoadDataById(item_use.Instance().getById(m_itemData.Item_ID.ToString(),"shot_wpn"));
			m_shooter.SetWeaponData(this);
			m_weaponData.CreateLaser(gameObject, m_laserOwner.transform);
		}
	}
	
	public void SetNewWeapon(string itemId)
	{
		m_loaded = true;
		m_itemData.LoadDataById(itemId);
		
		m_atkAngle = item_use.Instance().getFloatById(m_itemData.Item_ID,"atk_angle");
		m_atkDis = item_use.Instance().getFloatById(m_itemData.Item_ID,"item_range");
		
		if(m_rhand)
		{
			m_weaponData.LoadDataById(item_use.Instance().getById(m_itemData.Item_ID.ToString(),"shot_wpn"));
			m_shooter.SetWeaponData(this);
		}
	}
	
	void SetBehavior()
	{
	}
	
	public void ChangeCannonState(GameDefine.CannonState _state)
	{
		switch(_state)
		{
			case GameDefine.CannonState.S_Lock:
				m_IsScanTurret=false;
				break;
			case GameDefine.CannonState.S_UnLock:
				break;
			case GameDefine.CannonState.S_Scan:
				// Sweeps one step unless a lock stopped the sweep (SetIsScan starts it again).
				m_scanTarget = UpdateTurret();
				break;
			case GameDefine.CannonState.S_Idle:
				break;
			case GameDefine.CannonState.S_Fire:
				// Fire needs a target stored by an earlier Scan step, and Aim below uses the same
				// target.
				if(m_scanTarget!=null && m_shooter!=null)
				{
                    m_shooter.Fire();
                    m_shooter.ShowEffect(0);
				}
				break;
			case GameDefine.CannonState.S_Aim:
				if(m_scanTarget!=null)
				{
					AimToTarget(m_scanTarget.position);	
				}	
				break;
			case GameDefine.CannonState.S_Die:
			break;
			default:
				break;
		}
	}

    public void SetIsScan(bool _value)
    {
        m_IsScanTurret = _value;
    }

    public int getValueByName(string name)
    {
        return item_use.Instance().getIntById(m_itemData.Item_ID, name); 
    }
	
	/// <summary>
	/// True when the last GetScanTarget call found any enemy entries, null entries included.
	/// </summary>
	public bool GetCheckResoult()
	{		
		if (m_AllTargets.Count > 0)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Set to +1 or -1, and flips when the sweep passes a yaw limit.
	/// </summary>
	private    int      m_ScanDir = 1  ;                   //扫描方向
	public   List<Transform> m_AllTargets = new List<Transform>();           //所有目标 
	/// <summary>
	/// Starts true. The Lock state clears it, and SetIsScan or StartStopScan set it.
	/// </summary>
	private bool m_IsScanTurret=true;
	
	
	/// <summary>
	/// For example, with m_ScanLimitLF.x 120, m_ScanLimitLF.y 240, yaw 240 and direction 1, the
	/// next angle is 241. That exceeds 240, so the direction flips to -1 and the clamp holds 240,
	/// giving 239 on the next step. Local yaw reads as 0..360, so the limits must lie in that
	/// range.
	/// </summary>
	Transform UpdateTurret()
	{               
	    if(m_IsScanTurret)
		{
	    m_CurScanAngle = 1.0f*m_ScanDir + m_Turrettransform.localRotation.eulerAngles.y;
        if (m_CurScanAngle > m_ScanLimitLF.y || m_CurScanAngle < m_ScanLimitLF.x )
	        m_ScanDir *= -1;
		
		m_CurScanAngle = Mathf.Clamp(m_CurScanAngle, m_ScanLimitLF.x, m_ScanLimitLF.y);
		m_Turrettransform.localRotation = Quaternion.Euler(m_Turrettransform.localRotation.eulerAngles.x, m_CurScanAngle, m_Turrettransform.localRotation.eulerAngles.z);
		}
		
		// The nearest enemy is sought even while the sweep is stopped. It is dropped unless it
		// lies in the attack area in front of the turret.
		m_Targettransform = GetScanTarget();
		
		if (m_Targettransform && CheckTargetInTriangleArea(m_Turrettransform, m_Targettransform.position, m_atkAngle, m_atkDis))
		{
		}
		else
			m_Targettransform = null;
		
		return m_Targettransform;
	}
	
	
	/// <summary>
	/// Replaces m_AllTargets with the current enemy list. For example, distances 30, 12, (null), 50
	/// pick index 1.
	/// </summary>
	public Transform GetScanTarget()
	{
		m_AllTargets = EnemyBornManager.Instance.GetActiveEnemys();
		int Index = 0;
		// Enemies 10000 or more units away never replace index 0. If the chosen entry is null, no
		// target is returned.
		float min_distance = 10000;
		float temp_distance = 0;
		if (m_AllTargets.Count > 0)
		{		
			for (int i = 0; i < m_AllTargets.Count; i++)
			{
				if (m_AllTargets[i] != null)
				{
					temp_distance = Vector3.Distance(m_transform.position, m_AllTargets[i].transform.position);
					if (temp_distance < min_distance)
					{
						Index = i;
						min_distance = temp_distance;
					}						 
				}			
			}		
			return m_AllTargets[Index] != null ? m_AllTargets[Index].transform : null;
		}
		else
		return null;		
	}

	
	
	void StartStopScan(bool _value)
	{
		m_IsScanTurret = _value;
	}
	
	/// <summary>
	/// Returns the turret to a local yaw of 180 with no pitch or roll.
	/// </summary>
	void BackToNormal()
	{
		m_Turrettransform.localRotation = Quaternion.Euler(0, 180, 0); 
	}


 /// <summary>
 /// LookAt points the forward axis at the target. The -90 degree turn about local X then makes the
 /// local down axis point there, and CheckTargetInTriangleArea treats that axis as the facing.
 /// </summary>
 public void  AimToTarget(Vector3 _target)
	{
	    m_Turrettransform.LookAt(_target);
		m_Turrettransform.Rotate(-90, 0, 0);
	}
	
	
	 /// <summary>
	 /// Tests the target against a kite shape. Its apex is at the turret, its tip lies _distance
	 /// along the local down axis, and its two side points lie at the same distance turned
	 /// ±_angle/2 in yaw. The triangles apex-tip-right and apex-left-tip cover it, so an _angle of
	 /// 60 spreads the sides 30 degrees each way.
	 /// </summary>
	 bool CheckTargetInTriangleArea(Transform _self, Vector3 _target, float _angle, float _distance)
	{
		
		//_angle要大于0 否则三点不构成面积
		//计算起始点坐标
		Vector3 beginPos = _self.position + _self.rotation * Vector3.down * _distance;
		// The red outline lines show only in the editor's Scene view.
		Debug.DrawLine(_self.position, beginPos, Color.red);
		//计算三角
		Quaternion left_Ang;
		left_Ang = Quaternion.Euler(_self.rotation.eulerAngles.x, _self.rotation.eulerAngles.y - _angle / 2, _self.rotation.eulerAngles.z);
		Quaternion right_Ang;
		right_Ang = Quaternion.Euler(_self.rotation.eulerAngles.x, _self.rotation.eulerAngles.y + _angle / 2, _self.rotation.eulerAngles.z);


		//坦克视角左方扇形线
		Vector3 lineLeft = _self.position + left_Ang * Vector3.down * _distance;
		//坦克视角右方扇形线
		Vector3 lineRight = _self.position + right_Ang * Vector3.down * _distance;
		Debug.DrawLine(_self.position, lineLeft, Color.red);
		Debug.DrawLine(_self.position, lineRight, Color.red);
		Debug.DrawLine(beginPos, lineLeft, Color.red);
		Debug.DrawLine(beginPos, lineRight, Color.red);
		Vector3	_V0 = _self.position;
		Vector3 _V1 = beginPos;
		Vector3 _V2 = lineRight;
		
		Vector3	_V3 = beginPos;
		Vector3 _V4 = lineLeft;		
		
		if (CheckPointInTriangle(_target, _V0, _V1, _V2) || CheckPointInTriangle(_target, _V0, _V4, _V3))
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Y is dropped, so the test runs on the ground plane and height differences are ignored.
	/// </summary>
	bool CheckPointInTriangle(Vector3 _target, Vector3 _P0, Vector3 _P1, Vector3 _P2)
	{
		Vector2 target 	= 	new Vector2(_target.x, _target.z);
		Vector2 P0 		= 	new Vector2(_P0.x, _P0.z);
		Vector2 P1 		= 	new Vector2(_P1.x, _P1.z);
		Vector2 P2 		= 	new Vector2(_P2.x, _P2.z);
		if (GameCommomHandle.GetInstance().CheckPointInTriangle(target, P0, P1, P2))
			return true;
		else
			return false;
		
	}


	/// <summary>
	/// Half the absolute cross product of two edges. For example, (0,0), (2,0), (0,2) gives 4 / 2 =
	/// 2.
	/// </summary>
	float triangleArea(float v0x, float v0y, float v1x, float v1y, float v2x, float v2y)
	{
		return Mathf.Abs((v0x * v1y + v1x * v2y + v2x * v0y - v1x * v0y - v2x * v1y - v0x * v2y) / 2);
	}
	

}
