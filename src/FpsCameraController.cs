/*
 * Drives the main camera: it switches between a zoomed first-person aim view and the default
 * third-person view, slides sideways when the player changes move direction, kicks up on each shot
 * and eases back, shakes on nearby explosions, and runs a slow-motion camera that follows a final
 * bullet. Handlers registered in Awake and removed in OnDestroy mostly set flags and targets, and
 * Update then advances each effect once per frame in a fixed order. The recoil, explosion and
 * bullet-camera effects all write this transform's local rotation and return it to m_OrignAngle,
 * the baseline captured in Start. Coroutines handle timed field-of-view changes, the recoil kick
 * and the victory zoom.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Every field-of-view change goes through Camera.main. Shot counts come from a Shoot component on
/// the same GameObject, and a scene object named CameraRoot serves as the follow parent.
/// </summary>
public class FPSCameraController : MonoBehaviour
{
    private const string Player = "Police";
    /// <summary>
    /// This is the CameraRoot transform found in Start. The camera is reparented back to it when
    /// the bullet camera ends, and explosion distance is measured from it.
    /// </summary>
    private Transform m_parentTransform;
    /// <summary>
    /// The bullet transform is fetched on the first last-bullet event. Its child BulletCameraRoot
    /// becomes the camera's temporary parent and is turned about Y to orbit.
    /// </summary>
    private Transform m_bulllet;
    private Transform m_bullletCameraRoot;
    /// <summary>
    /// This is the local offset the camera is lerped to under the bullet camera root.
    /// </summary>
    private Vector3 m_bulletPosiotion;
    private float m_BulletTargetDis;

    public Transform followTarget;
    public Transform m_transform;

    /// <summary>
    /// Holds the current local angles wrapped into [-180, 180] so they can be compared with
    /// m_OrignAngle. localEulerAngles reports 0..360, so a reading of 357 becomes -3.
    /// </summary>
    public Vector3 m_CurAngle;
    /// <summary>
    /// The rest orientation captured in Start. Recoil return, explosion end and bullet-camera end
    /// all restore it.
    /// </summary>
    public Vector3 m_OrignAngle;

    public Vector3 m_OrignPosition;
    public Vector3 m_LeftPosition;
    /// <summary>
    /// Start places this 1.3 units along Vector3.left (negative x) from the original position,
    /// while m_LeftPosition is the original position itself.
    /// </summary>
    public Vector3 m_RightPosition;

    /// <summary>
    /// UpdateRLMove eases the camera toward this position, and EventTimeRecor restores it after the
    /// bullet camera ends.
    /// </summary>
    public Vector3 m_TargetPosition;

    private Vector3 m_moveper_value;
    private bool m_IsCameraMove;

    /// <summary>
    /// While this is true, Update steps the field of view toward minFov in first person or toward
    /// maxFov in third person, and clears the flag once the limit is reached.
    /// </summary>
    public bool m_ChangeCamera;

    public bool IsFirst;

    /// <summary>
    /// Update and the victory coroutines both clamp to these bounds. CameraMoveFirst and
    /// CameraMoveThird overwrite them.
    /// </summary>
    public float minFov = 15f;
    public float maxFov = 45f;

    /// <summary>
    /// SetSmooth and GetSmooth read and write this field, not smooth. Update uses it as the
    /// transition time in seconds: with bounds 15 and 45 and a value of 0.25, the rate is 30 / 0.25
    /// = 120 degrees per second.
    /// </summary>
    public float sensitivity = 0.25f;
    public float smooth;
    private float m_VectoryFovBegin = 40f;
    private float m_vectoryFovEnd = 50f;

    //射击产生动画
    private bool m_IsRPG;
    /// <summary>
    /// These recoil values are overwritten from the current weapon's data on every ShootFire call.
    /// </summary>
    public float m_recoil;
    public float m_MaxupValue = 3f;
    public float m_upValue = 0.3f;
    public float m_dowmValue = 0.1f;
    public float m_shakeValue = 0.3f;
    protected float m_curshakeTime = 2.5f;
    public float m_back_speed = .25f;
    /// <summary>
    /// When false, UpdateShakeBack eases the camera back toward m_OrignAngle every frame until it
    /// is within 0.08 degrees on both axes.
    /// </summary>
    private bool m_IsBackToNormal = true;

    public Vector3 m_deltaShackOrgPos;
    public Vector3 m_deltaOrgRotation;
    public bool m_IsDeltaShack = false;
    /// <summary>
    /// The offset is applied from m_deltaShackOrgPos each frame while m_IsDeltaShack is set, so
    /// offsets replace each other rather than accumulate.
    /// </summary>
    public Vector3 m_deltaPos = Vector3.zero;
    private bool m_isExplosion = false;
    /// <summary>
    /// The orbit state of the bullet camera: its direction (±1), its step in degrees per frame, and
    /// the accumulated Y angle, which stops once it exceeds 6.
    /// </summary>
    private int RotateDir;
    private float RotateSpeef;
    private float RotateY;
    private Shoot m_shoot;
    //爆炸产生动画参数
    private Vector3 shakeRotate;
    private Vector3 shakeBaseRotate;
    private float m_preValue;
    private float m_limitTime;
    private float ShakeValue;
    private float maxShake = 0.75f;
    private float axeShake = 1.0f;
    private float m_ShakeFactor = 0.7f;
    private float m_preFactor = 0.7f;
    /// <summary>
    /// Set by BeginRotate once the lerp under the bullet root completes, which starts the orbit in
    /// BulletCameraUpdate.
    /// </summary>
    private bool m_IsLastBullet;
    //角色数据
    private PlayerData m_playerdata = null;

    public void SetIsFirst(bool _value)
    {
        IsFirst = _value;
    }

    public void SetSmooth(float _value)
    {
        sensitivity = _value;
    }

    public float GetSmooth()
    {
        return sensitivity;
    }

    public float GetSmoothUnit()
    {
        return 0.5f;
    }

    public float GetFovUnit()
    {
        return 10f;
    }

    void Awake()
    {
        RegisterAll();
    }

    void OnDestroy()
    {
        UnregisterAll();
    }

    #region 注册委托
    /// <summary>
    /// UnregisterAll removes the same six event and handler pairs, so both lists must stay in step
    /// when an event is added.
    /// </summary>
    private void RegisterAll()
    {
        vp_GlobalEvent<int>.Register(EventName.MOVEDIR, EventCameraMove);
        vp_GlobalEvent.Register(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent<int, Vector3>.Register(EventName.SHAKECAMERA, EventExplosionShake);
        vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);
        vp_GlobalEvent<float>.Register(EventName.BULLETTARGETDIS, EventTargetDis);
        vp_GlobalEvent<float>.Register(EventName.BULLETCLOSE, EventGetClose);
    }

    private void UnregisterAll()
    {
        vp_GlobalEvent<int>.Unregister(EventName.MOVEDIR, EventCameraMove);
        vp_GlobalEvent.Unregister(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent<int, Vector3>.Unregister(EventName.SHAKECAMERA, EventExplosionShake);
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
        vp_GlobalEvent<float>.Unregister(EventName.BULLETTARGETDIS, EventTargetDis);
        vp_GlobalEvent<float>.Unregister(EventName.BULLETCLOSE, EventGetClose);
    }
    #endregion

    void Start()
    {
        // If CameraRoot is missing, both transforms stay unset. The explosion range check is then
        // skipped, and the bullet-camera end reparents the camera to the scene root.
        GameObject pTransformFirst = GameObject.Find("CameraRoot");
        if (pTransformFirst != null)
        {
            followTarget = pTransformFirst.transform;
            m_parentTransform = followTarget;
        }

        m_OrignAngle = transform.localEulerAngles;
        // The baseline is normalized into the same signed range that m_CurAngle uses, so the
        // differences compare correctly.
        m_OrignAngle = AngleCorrect(m_OrignAngle);
        m_OrignPosition = transform.localPosition;
        this.m_RightPosition = m_OrignPosition + Vector3.left * 1.3f;
        this.m_LeftPosition = m_OrignPosition;

        this.m_TargetPosition = this.m_LeftPosition;

        m_CurAngle = m_OrignAngle;

        m_transform = transform;

        smooth = 0.25f;
        maxFov = 45f;
        // Starts at the third-person field of view of 45.
        Camera.main.fieldOfView = maxFov;

        shakeRotate = new Vector3(5f, 0f, 0f);
        m_isExplosion = false;

        RotateDir = -1;
        RotateSpeef = 0.01f;
        m_bulletPosiotion = new Vector3(0f, -0.005f, -0.6f);
        m_shoot = GetComponent<Shoot>();
    }

    Vector3 AngleCorrect(Vector3 _orgAngles)
    {
        _orgAngles.x = AngleReset(_orgAngles.x);
        _orgAngles.y = AngleReset(_orgAngles.y);
        _orgAngles.z = AngleReset(_orgAngles.z);
        return _orgAngles;
    }

    /// <summary>
    /// Applies a single wrap, which is enough for localEulerAngles values in 0..360. For example,
    /// 350 becomes -10 and 90 stays 90.
    /// </summary>
    float AngleReset(float _value)
    {
        if (_value > 180f)
        {
            _value -= 360;
        }
        if (_value < -180f)
        {
            _value += 360f;
        }
        return _value;
    }

    public void CameraMoveVectory()
    {
    }

    /// <summary>
    /// Type 0 clears m_IsRPG without zooming. Type 1 sets it and zooms with a fixed 15 degree
    /// target. Type 2 and any other value do nothing.
    /// </summary>
    public void CameraMoveFirst(int _type)
    {
        switch (_type)
        {
            case 0:
                m_IsRPG = false;
                break;
            case 1:
                m_IsRPG = true;
                CameraMoveFirst();
                break;
            case 2:
                break;
        }
    }

    /// <summary>
    /// Reads the aim field of view from the current weapon and logs an error, changing nothing,
    /// when the data is missing or aim_fov is not positive. If already in first person, a coroutine
    /// animates from the current field of view. Otherwise Update narrows it from 45 through
    /// m_ChangeCamera. m_IsRPG is cleared at the end, so the 15 degree target applies only to the
    /// call made through type 1.
    /// </summary>
    public void CameraMoveFirst()
    {
        m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        if (m_playerdata == null || m_playerdata.WeaponData == null || m_playerdata.WeaponData.aim_fov <= 0)
        {
            LogSystem.Logger.LogError("CameraMoveFirst Failed,Data is null !");
            return;
        }
        if (IsFirst)
        {
            m_ChangeCamera = false;
            float _targetFov = m_playerdata.WeaponData.aim_fov;
            if (m_IsRPG)
            {
                _targetFov = 15f;
            }
            float _startFov = Camera.main.fieldOfView;
            float _speed = 1.5f;
            minFov = 0f;
            maxFov = 0f;
            if (_startFov > _targetFov)
            {
                _speed *= -1;
                minFov = _targetFov;
                maxFov = _startFov;
            }
            else
            {
                minFov = _startFov;
                maxFov = _targetFov;
            }
            // Scales the speed by the gap. From 45 to an aim of 20, speed = -1.5 × 25 = -37.5 over
            // 0.5 s, so the clamp reaches 20 after about two-thirds of the time.
            _speed *= (maxFov - minFov);

            StartCoroutine(CameraMoveFov(_targetFov, _speed, 0.5f, minFov, maxFov, 0.25f));
        }
        else
        {
            m_ChangeCamera = true;
            minFov = m_playerdata.WeaponData.aim_fov;
            if (m_IsRPG)
            {
                minFov = 15f;
            }
            maxFov = 45f;
        }
        // Both branches end in first person, and the new state is broadcast through the "IsFirst"
        // event.
        IsFirst = true;
        vp_GlobalEvent<bool>.Send("IsFirst", this.IsFirst);
        m_IsRPG = false;
    }

    /// <summary>
    /// 第三人称转换，第三人称是默认状态
    /// </summary>
    public void CameraMoveThird()
    {
        m_IsRPG = false;
        m_ChangeCamera = true;
        maxFov = 45f;
        IsFirst = false;
        vp_GlobalEvent<bool>.Send("IsFirst", this.IsFirst);
    }

    /// <summary>
    /// The step waits _delay seconds only when narrowing, then changes the value by _speed/_time
    /// per second for _time seconds inside [_down, _up]. The final assignment makes the result
    /// exactly _targetFov whatever the frame timing.
    /// </summary>
    IEnumerator CameraMoveFov(float _targetFov, float _speed, float _time, float _down, float _up, float _delay)
    {
        float value = Camera.main.fieldOfView;
        if (value > _targetFov)
        {
            while (_delay > 0)
            {
                _delay -= Time.deltaTime;
                yield return null;
            }
        }

        float _curTime = _time;
        while (_curTime > 0)
        {
            _curTime -= Time.deltaTime;
            value += _speed * Time.deltaTime / _time;
            value = Mathf.Clamp(value, _down, _up);
            Camera.main.fieldOfView = value;
            yield return null;
        }
        Camera.main.fieldOfView = _targetFov;
    }

    /// <summary>
    /// Weapon tuning is reloaded on every shot, so a weapon change takes effect on the next one.
    /// StartCoroutine runs Shake up to its first yield at once, so Shake's shot-count check sees
    /// the count before the increment below.
    /// </summary>
    public void ShootFire()
    {
        PlayerData _playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        m_MaxupValue = _playerdata.WeaponData.max_value;
        m_back_speed = _playerdata.WeaponData.back_speed;
        m_dowmValue = _playerdata.WeaponData.down_value;
        m_upValue = _playerdata.WeaponData.up_value;
        m_shakeValue = _playerdata.WeaponData.shake_value;
        m_CurAngle = m_transform.localEulerAngles;
        m_recoil = _playerdata.WeaponData.Weapon_recoil;
        RecoilEffect();
        GetComponent<Shoot>().Fire();

        m_shoot.m_shootCount += 1;

    }

    public void ChangeWeapon()
    {
        GetComponent<Shoot>().InitByData();
    }

    /// <summary>
    /// 射击计数恢复
    /// </summary>
    private void CountRecover()
    {
        m_shoot.m_shootCount = 0;
    }

    public void RecoilEffect()
    {
        // The 1.5 is in Shake's own units: the coroutine subtracts 0.5 per frame, so it rotates
        // over three frames.
        StartCoroutine("Shake", 1.5f);
    }

    /// <summary>
    /// Draws a pitch kick from [m_dowmValue, m_upValue] and a yaw from m_OrignAngle.y ±
    /// m_shakeValue. Over the three frames, the rotation totals _xValue about Vector3.left and
    /// _yValue about Vector3.up. While fewer than three shots have counted, the yaw is fixed at
    /// m_OrignAngle.y.
    /// </summary>
    IEnumerator Shake(float _value)
    {
        float _xValue = UnityEngine.Random.Range(m_dowmValue, m_upValue);
        float _yValue = UnityEngine.Random.Range(m_OrignAngle.y - m_shakeValue, m_OrignAngle.y + m_shakeValue);
        if (m_shoot.m_shootCount < 3)
        {
            _yValue = m_OrignAngle.y;
        }

        Vector3 orgEulerAngles = m_transform.localEulerAngles;
        if (orgEulerAngles.x > 180)
        {
            m_CurAngle.x = m_transform.localEulerAngles.x - 360;
        }
        else if (orgEulerAngles.x < -180)
        {
            m_CurAngle.x = m_transform.localEulerAngles.x + 360;
        }
        else
        {
            m_CurAngle.x = m_transform.localEulerAngles.x;
        }
        orgEulerAngles = m_transform.localEulerAngles;
        if (orgEulerAngles.y > 180)
        {
            m_CurAngle.y = m_transform.localEulerAngles.y - 360;
        }
        else if (orgEulerAngles.y < -180)
        {
            m_CurAngle.y = m_transform.localEulerAngles.y + 360;
        }
        else
        {
            m_CurAngle.y = m_transform.localEulerAngles.y;
        }
        // Stops the vertical kick once the pitch offset exceeds |m_OrignAngle.x - m_MaxupValue ×
        // m_recoil|. For example, with an origin of 0, a max of 3 and a recoil of 1, the limit is
        // 3 degrees.
        if (Mathf.Abs(Mathf.Abs(m_CurAngle.x - m_OrignAngle.x)) > Mathf.Abs(m_OrignAngle.x - m_MaxupValue * m_recoil))
        {
            _xValue = 0;
            m_IsBackToNormal = false;
        }
        float _curTime = _value;
        m_curshakeTime = _curTime;
        while (_curTime > 0f)
        {
            yield return null;
            _curTime -= 0.5f;
            m_curshakeTime = _curTime;
            m_transform.Rotate(Vector3.left, 0.5f / _value * _xValue);
            m_transform.Rotate(Vector3.up, 0.5f / _value * _yValue);
        }
        // Hands the camera to UpdateShakeBack to ease it back to rest.
        m_IsBackToNormal = false;
    }

    public float GetShakeTime()
    {
        return 2.5f;
    }

    /// <summary>
    /// The explosion runs before the recoil return, so when both are active the recoil return
    /// writes the rotation last each frame.
    /// </summary>
    void Update()
    {
        UpdateRLMove();
        BulletCameraUpdate();
        UpdateExplosion();
        UpdateShakeBack();
        UpDateposition(); 
        if (this.m_ChangeCamera)
        {
            if (IsFirst)
            {
                float value = Camera.main.fieldOfView;
                // The limit is checked before stepping, so the flag clears on the frame after the
                // field of view reaches minFov.
                if (value <= minFov)
                {
                    m_ChangeCamera = false;
                }
                value -= Mathf.Abs(maxFov - minFov) / sensitivity * Time.deltaTime;
                value = Mathf.Clamp(value, minFov, maxFov);
                Camera.main.fieldOfView = value;
            }
            else
            {
                float value = Camera.main.fieldOfView;
                if (value >= maxFov)
                {
                    m_ChangeCamera = false;
                }
                value += Mathf.Abs(maxFov - minFov) / sensitivity * Time.deltaTime;
                value = Mathf.Clamp(value, minFov, maxFov);
                Camera.main.fieldOfView = value;
            }
        }
    }

    public void UpDateposition()
    {
        // Ticks ShockScreenCtrl once per frame from here.
        ShockScreenCtrl.Instance.Update();
        if (m_IsDeltaShack)
        {
            m_transform.localPosition = m_deltaShackOrgPos + m_deltaPos;
        }
    }

    /// <summary>
    /// Must be called before AddDetlaPos, because it captures the position that the offsets are
    /// applied to.
    /// </summary>
    public void BeginDetlaShack()
    {
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
        m_IsDeltaShack = true;
        m_deltaPos = Vector3.zero;
        m_deltaShackOrgPos = m_transform.localPosition;

        m_deltaOrgRotation = m_transform.eulerAngles;
    }

    public void AddDetlaPos(Vector3 _pos)
    {
        m_deltaPos = _pos;
    }

    /// <summary>
    /// Restores the position only if a shake had begun. The event mask call happens either way.
    /// </summary>
    public void EndDetlaShack()
    {
        BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
        if (m_IsDeltaShack)
        {
            m_deltaPos = Vector3.zero;
            m_transform.localPosition = m_deltaShackOrgPos;
        }
        m_IsDeltaShack = false;
    }

    // 枪声后摄像机返回
    private void UpdateShakeBack()
    {
        if (!m_IsBackToNormal)
        {
            float angle = 0.08f;
            // Measured in degrees per frame. With m_back_speed at 0.25 and 60 fps, the step is
            // 0.25 × 0.0167 × 100 ≈ 0.42.
            float speed = m_back_speed * Time.deltaTime * 100;
            if (m_transform.localEulerAngles.x > 180)
            {
                m_CurAngle.x = m_transform.localEulerAngles.x - 360;
            }
            else if (m_transform.localEulerAngles.x < -180)
            {
                m_CurAngle.x = m_transform.localEulerAngles.x + 360;
            }
            else
            {
                m_CurAngle.x = m_transform.localEulerAngles.x;
            }

            if (m_transform.localEulerAngles.y > 180)
            {
                m_CurAngle.y = m_transform.localEulerAngles.y - 360;
            }
            else if (m_transform.localEulerAngles.y < -180)
            {
                m_CurAngle.y = m_transform.localEulerAngles.y + 360;
            }
            else
            {
                m_CurAngle.y = m_transform.localEulerAngles.y;
            }

            // Each axis outside the ±0.08 band is stepped toward the origin. Every write forces z
            // to 0.
            if (m_CurAngle.x - m_OrignAngle.x > angle)
            {
                m_transform.localEulerAngles = new Vector3(m_transform.localEulerAngles.x - speed, m_transform.localEulerAngles.y, 0);
            }
            if (m_CurAngle.x - m_OrignAngle.x < -angle)
            {
                m_transform.localEulerAngles = new Vector3(m_transform.localEulerAngles.x + speed, m_transform.localEulerAngles.y, 0);
            }
            if (m_CurAngle.y - m_OrignAngle.y > angle)
            {
                m_transform.localEulerAngles = new Vector3(m_transform.localEulerAngles.x, m_transform.localEulerAngles.y - speed, 0);
            }
            if (m_CurAngle.y - m_OrignAngle.y < -angle)
            {
                m_transform.localEulerAngles = new Vector3(m_transform.localEulerAngles.x, m_transform.localEulerAngles.y + speed, 0);
            }


            if ((Mathf.Abs(m_CurAngle.y - m_OrignAngle.y) < angle) && (Mathf.Abs(m_CurAngle.x - m_OrignAngle.x) < angle))
            {
                m_IsBackToNormal = true;
                m_transform.localEulerAngles = m_OrignAngle;
                // The counter resets only after more than three shots. A burst of three or fewer
                // leaves the count to carry into later shots.
                if (m_shoot.m_shootCount > 3)
                {
                    m_shoot.m_shootCount = 0;
                }
            }
        }
    }

    //角色移动摄像机
    private void EventCameraMove(int _value)
    {
        int _dir = _value;
        m_moveper_value = Vector3.zero;
        // Side moves apply only in third person. A negative direction picks the original position,
        // and zero or positive picks the offset one.
        if (!IsFirst)
        {
            if (_dir < 0)
            {
                m_TargetPosition = m_LeftPosition;
            }
            else
            {
                m_TargetPosition = m_RightPosition;
            }
            m_IsCameraMove = true;
        }
    }

    /// <summary>
    /// Moves x toward _value by a tenth of the remaining gap each frame, then snaps once within
    /// 0.05. The sign of _value.x, not the current side, picks whether to add or subtract.
    /// </summary>
    IEnumerator MoveCamera(Vector3 _value)
    {
        while (Mathf.Abs(m_transform.localPosition.x - _value.x) > 0.05f)
        {
            if (_value.x > 0)
            {
                m_moveper_value.x = Mathf.Abs(m_transform.localPosition.x - _value.x) / 10f;
                m_moveper_value.y = 0;
                m_moveper_value.z = 0;
                m_transform.localPosition += m_moveper_value;
            }
            else
            {
                m_moveper_value.x = Mathf.Abs(m_transform.localPosition.x - _value.x) / 10f;
                m_moveper_value.y = 0;
                m_moveper_value.z = 0;
                m_transform.localPosition -= m_moveper_value;
            }
            yield return null;
        }
        m_transform.localPosition = _value;
    }

    private void UpdateRLMove()
    {
        if (m_IsCameraMove)
        {
            // Closes a tenth of the gap per frame. A 1.3 gap shrinks as 1.3 × 0.9^n and drops
            // below 0.05 after 31 frames. There is no final snap, unlike MoveCamera.
            m_moveper_value.x = Mathf.Abs(m_transform.localPosition.x - m_TargetPosition.x) / 10f;
            m_moveper_value.y = 0;
            m_moveper_value.z = 0;
            if (m_TargetPosition.x > 0)
            {
                m_transform.localPosition += m_moveper_value;
            }
            else
            {
                m_transform.localPosition -= m_moveper_value;
            }
            if (Mathf.Abs(m_transform.localPosition.x - m_TargetPosition.x) < 0.05f)
            {
                m_IsCameraMove = false;
            }
        }
    }

    //游戏胜利
    private void EventGameSucess()
    {
        float _curFov = Camera.main.fieldOfView;
        // A zoomed-in view (below 30) waits 0.4 s before the victory zoom, and a wider one waits
        // 0.1 s.
        if (_curFov < 30f)
        {
            TimerUtil.In(0.4f, GameSucess);
        }
        else
        {
            TimerUtil.In(0.1f, GameSucess);
        }
    }

    private void GameSucess()
    {
        float _curFov = Camera.main.fieldOfView;
        // The per-frame step is computed once from the delta time of this frame. GameSucessBegin
        // then applies it for one second, clamped to [minFov, maxFov].
        float _speed = (_curFov - m_VectoryFovBegin) * Time.deltaTime / 1f;
        StartCoroutine("GameSucessBegin", _speed);
    }

    IEnumerator GameSucessBegin(float _value)
    {
        float _time = 1f;
        while (_time > 0f)
        {
            _time -= Time.deltaTime;
            float fov = Camera.main.fieldOfView;
            fov += _value;
            fov = Mathf.Clamp(fov, minFov, maxFov);
            Camera.main.fieldOfView = fov;
            yield return null;
        }
        // The second phase uses a fixed step of (40 - 50) × deltaTime per frame for one second.
        _value = (m_VectoryFovBegin - m_vectoryFovEnd) * Time.deltaTime / 1f;
        StartCoroutine("GameSucessEnd", _value);
    }

    IEnumerator GameSucessEnd(float _value)
    {
        float _time = 1f;
        while (_time > 0f)
        {
            _time -= Time.deltaTime;
            float fov = Camera.main.fieldOfView;
            fov += _value;
            fov = Mathf.Clamp(fov, minFov, maxFov);
            Camera.main.fieldOfView = fov;
            yield return null;
        }
    }
    //爆炸时候摄像机震动

    private void EventExplosionShake(int _type, Vector3 pos)
    {
        // Explosions more than 25 units from CameraRoot are ignored. Without a parent transform,
        // every explosion is accepted.
        if (m_parentTransform && Vector3.Distance(m_parentTransform.position, pos) > 25f)
            return;
        shakeRotate = Vector3.zero;
        shakeBaseRotate = m_transform.localEulerAngles;
        m_isExplosion = true;
        // Type 1 uses an amplitude of 0.75 and type 2 uses 1.0. Any other type returns before the
        // amplitudes are set.
        if (_type == 1)
        {
            ShakeValue = maxShake;
        }
        else if (_type == 2)
        {
            ShakeValue = axeShake;
        }
        else
        {
            return;
        }
        m_preValue = ShakeValue * m_preFactor;
    }

    /// <summary>
    /// Produces a damped oscillation. Each time shakeRotate.x passes ShakeValue, both values shrink
    /// by 0.7 and flip sign. For type 1: 0.75/0.525 → -0.525/-0.3675 → 0.3675/0.257 → -0.257/-0.18
    /// → 0.18/0.126, which falls below 0.25 and snaps back to m_OrignAngle.
    /// </summary>
    private void UpdateExplosion()
    {
        if (m_isExplosion)
        {
            if (Mathf.Abs(ShakeValue) < .25f || Mathf.Abs(m_preValue) < .08f)
            {
                m_transform.localEulerAngles = m_OrignAngle;
                m_isExplosion = false;
                return;
            }

            if ((shakeRotate.x > 0) && (ShakeValue > 0))
            {
                if (shakeRotate.x > ShakeValue)
                {
                    if (ShakeValue > 0)
                    {
                        ShakeValue = Mathf.Abs(ShakeValue) * m_ShakeFactor;
                    }
                    else
                    {
                        ShakeValue = -Mathf.Abs(ShakeValue) * m_ShakeFactor;
                    }
                    ShakeValue = -1 * Mathf.Abs(ShakeValue);
                    m_preValue = -1 * Mathf.Abs(m_preValue) * m_preFactor;
                }
            }
            else if ((shakeRotate.x < 0) && (ShakeValue < 0))
            {
                if (shakeRotate.x < ShakeValue)
                {
                    if (ShakeValue > 0)
                    {
                        ShakeValue = Mathf.Abs(ShakeValue) * m_ShakeFactor;
                    }
                    else
                    {
                        ShakeValue = -Mathf.Abs(ShakeValue) * m_ShakeFactor;
                    }
                    ShakeValue = Mathf.Abs(ShakeValue);
                    m_preValue = Mathf.Abs(m_preValue) * m_preFactor;
                }
            }
            // Delta time is capped at 0.008, so a low frame rate doesn't enlarge a single step. At
            // the cap, the first step for type 1 is 0.525 × 0.8 = 0.42 degrees.
            m_limitTime = Time.deltaTime;
            if (m_limitTime > .008f)
            {
                m_limitTime = .008f;
            }
            shakeRotate.x += m_preValue * m_limitTime * 100;
            if (shakeRotate.x > 300)
            {
                shakeRotate.x = shakeRotate.x - 360;
            }
            m_transform.localEulerAngles = shakeRotate + shakeBaseRotate;
        }
    }

    //最后一颗子弹域角摄像机
    private void EventLastbullet()
    {
        if (m_bulllet == null || m_bulllet == null)
        {
            m_bulllet = vp_GlobalEventReturn<Transform>.Send(EventName.GETBULLET);
            if (m_bulllet != null)
            {
                m_bullletCameraRoot = m_bulllet.FindChild("BulletCameraRoot");
            }
            else
            {
                LogSystem.Logger.LogError("m_bulllet is null");
                return;
            }
        }
        Camera.main.fieldOfView = 15;
        Time.timeScale = 0.01f;

        AudioMusicManager.PauseAllEffect();

        vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
        RotateSpeef = 0.05f;
        RotateY = 0f;
        m_bullletCameraRoot.localRotation = Quaternion.Euler(Vector3.zero);
        this.gameObject.transform.SetParent(m_bullletCameraRoot);
        this.gameObject.transform.localEulerAngles = m_OrignAngle;
        GameCommomHandle.GetInstance().LerpPosition(this.gameObject.transform, m_bulletPosiotion, 0.05f, 0.0001f, BeginRotate);

        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_BulletLine);

        // The orbit direction follows the sign of the camera's local x under the bullet root:
        // negative gives -1, otherwise 1.
        if (this.gameObject.transform.localPosition.x < 0)
        {
            RotateDir = -1;
        }
        else
        {
            RotateDir = 1;
        }
    }

    private void ResetTimescale()
    {
        Time.timeScale = 0.01f;
    }
    /// <summary>
    /// Passed as the completion callback of LerpPosition. Until it runs, BulletCameraUpdate does
    /// nothing.
    /// </summary>
    private void  BeginRotate()
    {
        m_IsLastBullet = true;
    }


    /// <summary>
    /// The bullet-target distance event is what starts the last-bullet camera.
    /// </summary>
    private void EventTargetDis(float _value)
    {
        m_BulletTargetDis = _value;

        RotateSpeef = 0.5f / m_BulletTargetDis;
        EventLastbullet();
    }

    //狙击目标接近目标，提升速度
    private void EventGetClose(float _value)
    {
        // Only a value of exactly zero changes the speed. It becomes 0.5 degrees per frame, ten
        // times the 0.05 set in EventLastbullet.
        if (_value == 0)
        {
            RotateSpeef = 0.5f;
        }
    }

    /// <summary>
    /// The step isn't scaled by deltaTime, so the 0.01 time scale doesn't slow the orbit. At 0.05
    /// per frame, it passes 6 degrees after about 120 frames and then holds.
    /// </summary>
    public void BulletCameraUpdate()
    {
        if (m_IsLastBullet)
        {
            if (Mathf.Abs(RotateY) > 6)
            {

                return;
            }
            RotateY += RotateSpeef * RotateDir;

            m_bullletCameraRoot.localRotation = Quaternion.Euler(0, RotateY, 0);

        }
    }

    /// <summary>
    /// Only E_BulletLandEvent is handled, and any other message type is ignored.
    /// </summary>
    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch (_msgType)
        {
            // 到达目标后直接处理弹道
            case GameDefine.MessageType.E_BulletLandEvent:
                EventLastbulletEnd();

                break;
        }
    }
    /// <summary>
    /// Cancels the lerp, raises the time scale to 0.2, stops the orbit and returns the camera to
    /// CameraRoot. The pose is restored 0.14 later in EventTimeRecor.
    /// </summary>
    private void EventLastbulletEnd()
    {
        GameCommomHandle.GetInstance().CancelLerpPosition();
        Time.timeScale = 0.2f;
        m_IsLastBullet = false;
        this.gameObject.transform.SetParent(m_parentTransform);
        TimerUtil.In(0.14f, EventTimeRecor);
        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECTCLOSE, GameDefine.E_EffectType.E_BulletLine);
    }

    private void EventTimeRecor()
    {
        // Restores the side position the camera last targeted and the rest orientation, then
        // returns time to full speed.
        this.gameObject.transform.localPosition = m_TargetPosition;
        this.gameObject.transform.localRotation = Quaternion.Euler(m_OrignAngle);
        Time.timeScale = 1f;
        AudioMusicManager.Play3DEffectByID("fight_yes",this.GetComponent<AudioSource>(), false);
    }
}
