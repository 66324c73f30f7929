/*
 * Turns the first-person camera root in response to touch drags, and optionally steers it toward
 * enemies when assist aim is on. Drags reach UpDateCameraRoot, which scales each drag and clamps
 * pitch and yaw within limits set relative to the start angles captured in Start. Update runs an
 * assist-aim state machine: it sphere-casts along the main camera, picks an enemy point, then
 * slerps the root toward it. FixedUpdate separately eases the root to a requested rotation, with
 * touch disabled until it is within 4.5 degrees. Global events registered in Awake and removed in
 * OnDestroy expose the controller and the sight point, set the aimed flag, play a flash effect and
 * start a victory pan.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRootController : MonoBehaviour
{
    /// <summary>
    /// Set in Start to the minFov/maxFov ratio, but UpDateCameraRoot overwrites it with 1 on every
    /// call.
    /// </summary>
    public float m_cameraSpeedFactor;
    public float m_cameraSpeedFactorCsv;
    /// <summary>
    /// UpDateCameraRoot adds drag deltas to this value rather than reading the transform, so code
    /// that rotates the transform another way (UpdateToCenter, MoveAim) copies the transform angles
    /// back here; otherwise the next drag would snap the view back.
    /// </summary>
    private Vector3 m_RootAngle;

    private AssistAimStatus aimStatus = AssistAimStatus.Detect;
    private Vector3 m_vectoyPosition;
    private Vector3 m_vectoyRotation;
    /// <summary>
    /// With the default 50 and a move scale of 50, the drag gain factor 2^(50/50) is 2.
    /// </summary>
    private float m_cameraMoveSpeed = 50;
    public float CameraMoveSpeed
    {
        get
        {
            return m_cameraMoveSpeed;
        }
        set
        {
            // Touch sensitivity is stored as an int and saved at once.
            PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen = Mathf.RoundToInt(value);
            m_cameraMoveSpeed = value;
            // Every assignment writes the player save data.
            SaveManager.Instance.SavePlayerData(PlayerDataManager.GetInstance().P_playerData);
        }
    }

    public Vector3 RootAngle
    {
        set { m_RootAngle = value; }
    }
    private Vector3 m_RotationDis;
    private Transform m_transform;

    public float yFactor = 0.5f;

    void Awake()
    {
        m_transform = transform;
        // A stored sensitivity of zero or less keeps the default of 50.
        if ((int)PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen > 0)
        {
            m_cameraMoveSpeed = PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen;
        }
        // The victory camera offset is built from the root's world axes at Awake: 1 unit back,
        // 0.45 down and 0.25 to the left. InterpolationChange later moves toward it.
        m_vectoyPosition = -transform.forward * 1f + -transform.up * 0.45f + -transform.right * 0.25f;
        // Victory pitch target of -8 degrees, used by EventGameSucess.
        m_vectoyRotation = new Vector3(-8f, 0f, 0f);
        m_RotationDis = new Vector3(0f, 0f, 0f);
        // UnregisterAll must pass the same methods so that each handler is removed when the object
        // is destroyed.
        RegisterAll();
    }

    private void RegisterAll()
    {
        vp_GlobalEvent<int>.Register(EventName.SIGHTENEMY, Aimed);
        vp_GlobalEventReturn<CameraRootController>.Register(EventName.GETCAMARE, GetCameraFunction);
        vp_GlobalEventReturn<Vector3>.Register(EventName.GETSIGHTPOINT, GetSightPoint);
        vp_GlobalEvent.Register(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent.Register(EventName.PLAY_HELICOPTER_FLASH, EventPlayFlash);
    }

    void OnDestroy()
    {
        UnregisterAll();
    }

    private void UnregisterAll()
    {
        vp_GlobalEvent<int>.Unregister(EventName.SIGHTENEMY, Aimed);
        vp_GlobalEventReturn<CameraRootController>.Unregister(EventName.GETCAMARE, GetCameraFunction);
        vp_GlobalEventReturn<Vector3>.Unregister(EventName.GETSIGHTPOINT, GetSightPoint);
        vp_GlobalEvent.Unregister(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent.Unregister(EventName.PLAY_HELICOPTER_FLASH, EventPlayFlash);
    }


    private GameObject m_flashBullet;
    /// <summary>
    /// The flash is created on the first call only, parented to the "Main Camera" child, 0.78 units
    /// ahead and pitched 270. Later calls only re-enable its script.
    /// </summary>
    private void EventPlayFlash()
    {
        if (m_flashBullet == null)
        {
            m_flashBullet = (GameObject)Instantiate(Resources.Load("effect/FlashBullet"));
            m_flashBullet.transform.SetParent(transform.FindChild("Main Camera").transform);
            m_flashBullet.transform.localPosition = new Vector3(0, 0, 0.78f);
            m_flashBullet.transform.localEulerAngles = new Vector3(270, 0, 0);
        }
        m_flashBullet.GetComponent<HelicopterFlashAnimation>().SetScriptEnable(true);
    }

    public virtual CameraRootController GetCameraFunction()
    {
        return this;
    }

    /// <summary>
    /// The start angles. All limits, and the offset saved into PlayerData, are measured from these
    /// angles.
    /// </summary>
    private Vector3 m_limitOrgAngles;
    public Vector3 m_limitAnglesUp;
    public Vector3 m_limitAnglesDown;
    public float m_DownAngle;
    public float m_UpAngle;
    private FPSCameraController CameraController;

    void Start()
    {
        m_RootAngle = transform.localEulerAngles;
        m_limitOrgAngles = transform.localEulerAngles;
        // Negates the inspector's down limits so they can be entered as positive values and used
        // below the origin; for example, (20, 30, z) becomes (-20, -30, 0). This runs once, in
        // Start, and a second run would flip the signs back.
        m_limitAnglesDown = new Vector3(-m_limitAnglesDown.x, -m_limitAnglesDown.y, 0f);
        LoadConfig();
        this.CameraController = GameObject.Find("Main Camera").GetComponent<FPSCameraController>();
        this.m_cameraSpeedFactor = CameraController.minFov / CameraController.maxFov;
        // Screen centre in pixels. AimDetect uses it to choose the target point nearest the
        // crosshair.
        m_ScrennCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, Camera.main.transform.position.z);
        // UpDateCameraRoot and UpdateToCenter read and write this object. If it is null, they
        // throw a NullReferenceException.
        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
    }

    private PlayerData m_playerData;

    private RaycastHit hitInfo;
    private bool once = false;

    /// <summary>
    /// Asks FixedUpdate to ease the local rotation to pitch 5 and yaw 0.
    /// </summary>
    public void RotateToCenter()
    {
        m_IsSmoothRotate = true;
        m_targetRotation = new Vector3(5, 0, 0);
    }

    public void RotateToTarget(Vector3 _target)
    {
        m_IsSmoothRotate = true;
        m_targetRotation = _target;
    }

    /// <summary>
    /// Assist-aim cycle: Detect finds a target and switches to Move. Move turns one slerp step and
    /// usually returns to Detect. None waits 0.25 s through tick and then returns to Detect. The
    /// once flag stops repeated frames in None from starting extra coroutines during that wait.
    /// </summary>
    void Update()
    {
        if (PlayerDataManager.GetInstance().IsAssistAim)
        {
            switch (aimStatus)
            {
                case AssistAimStatus.Detect:
                    AimDetect();
                    break;
                case AssistAimStatus.Move:
                    MoveAim();
                    break;
                case AssistAimStatus.None:
                    if (!once)
                    {
                        targetRot = Quaternion.identity;
                        once = true;
                        StartCoroutine(tick());
                    }
                    break;
            }
        }
    }

    void FixedUpdate()
    {
        UpdateToCenter();
    }

    private bool m_IsSmoothRotate;
    private Vector3 m_targetRotation;

    /// <summary>
    /// The lerp factor is deltaTime*10. Inside FixedUpdate, Unity's deltaTime is the fixed step, so
    /// with a 0.02 s step each call closes 20% of the remaining angle.
    /// </summary>
    private void UpdateToCenter()
    {
        if (m_IsSmoothRotate)
        {
            BattleUIManager.Instance.SetTouchEnable(false);
            // Touch stays disabled while the view lerps toward the target, so drags cannot fight
            // the motion. Completion is judged on the angle between rotations, within 4.5 degrees.
            m_transform.localRotation = Quaternion.Lerp(m_transform.localRotation, Quaternion.Euler(m_targetRotation), Time.deltaTime * 10f);
            if (Quaternion.Angle(m_transform.localRotation, Quaternion.Euler(m_targetRotation)) < 4.5f)
            {
                BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_CameraRoot);
                BattleUIManager.Instance.SetTouchEnable(true);
                m_IsSmoothRotate = false;
                // Resyncs the drag base and the saved offset to where the ease stopped.
                m_RootAngle = m_transform.localEulerAngles;
                m_playerData.m_cureentOrAngles = m_RootAngle - m_limitOrgAngles;
                // Restores assist aim once the ease ends, if the saved setting has it on.
                if (SaveManager.Instance.GetAssistAim())
                {
                    PlayerDataManager.GetInstance().IsAssistAim = true;
                }
            }
        }
    }

    #region aim

    private bool m_IsAimed;

    /// <summary>
    /// Ends the drag and sets None, so detection resumes only after tick's 0.25 s delay.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        m_bDraging = false;
        aimStatus = AssistAimStatus.None;
    }

    /// <summary>
    /// While dragging, AimDetect returns early. Clearing the target makes the next detection choose
    /// a point afresh.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        m_bDraging = true;
        m_TargetTransform = null;
    }

    private bool m_bDraging;


    private bool m_IsArrTarget;
    /// <summary>
    /// The sphere cast uses a 2-unit radius and reaches 100 units. GetSightPoint also uses the same
    /// 100-unit distance.
    /// </summary>
    private float SphereRadius = 2;
    private float detectDistance = 100;
    private Transform m_TargetTransform;
    private Transform m_bodyPosTr;

    /// <summary>
    /// Slerp factor per frame is deltaTime*20; at 60 fps that covers about a third of the remaining
    /// angle each frame.
    /// </summary>
    private float aimAssistSpeed = 20f;

    private Quaternion targetRot = Quaternion.identity;
    private Vector3 targetAngle = Vector3.zero;

    IEnumerator tick()
    {
        yield return new WaitForSeconds(0.25f);
        aimStatus = AssistAimStatus.Detect;
        once = false;
    }

    /// <summary>
    /// Casts a sphere along the main camera. It ignores balloons, dead enemies and enemies within 5
    /// units, then keeps or picks a target point and records the rotation for MoveAim. Nothing
    /// happens while dragging or while AimMoveEnable reports player movement or an arrived aim.
    /// </summary>
    void AimDetect()
    {
        if (m_bDraging)
            return;
        var camera = Camera.main.transform;
        Ray ray = new Ray(camera.position, camera.forward);
        bool isCast = Physics.SphereCast(ray, SphereRadius, out hitInfo, detectDistance, Layers.Mask.AutoAim);

        if (isCast && AimMoveEnable())
        {
            // Enemy distance is measured on the horizontal x/z plane, so height differences do not
            // count toward the 5-unit minimum.
            var playPos = new Vector2(Camera.main.transform.position.x, Camera.main.transform.position.z);
            var enemyPos = Vector2.zero;
            EnemyModel targetModel;
            if (hitInfo.collider.gameObject.layer == Layers.Enemy)
            {
                // A balloon hit returns without changing state, so detection simply repeats next
                // frame.
                if (ColliderCache.Instance.GetRoot(hitInfo.collider.gameObject).GetComponent<Balloon>())
                {
                    return;
                }
                targetModel = ColliderCache.Instance.GetRoot(hitInfo.collider.gameObject).GetComponent<EnemyModel>();
                var _post = targetModel.transform.position;
                enemyPos = new Vector2(_post.x, targetModel.transform.position.z);
                float distance = Vector2.Distance(enemyPos, playPos);
                // A dead or too-close enemy sends the cycle to None and drops the target.
                if (targetModel.Enemy_CurrentHp <= 0 || distance < 5f)
                {
                    aimStatus = AssistAimStatus.None;
                    m_TargetTransform = null;
                    return;
                }
                if (targetModel != null)
                {

                    // An existing target is kept only while its root's name ends with the name of
                    // the enemy just hit; otherwise it is cleared so a new point is chosen.
                    if (m_TargetTransform != null)
                    {
                        if (ColliderCache.Instance.GetRoot(m_TargetTransform.gameObject) == null)
                        {
                            return;
                        }
                        EnemyModel targetTransModel = ColliderCache.Instance.GetRoot(m_TargetTransform.gameObject).GetComponent<EnemyModel>();
                        if (targetTransModel == null)
                            return;
                        if (!targetTransModel.name.EndsWith(targetModel.name))
                        {
                            m_TargetTransform = null;
                        }
                    }

                    if (m_TargetTransform == null)
                    {
                        if (targetModel.BodyPoint.Length > 0)
                        {
                            // The last BodyPoint is the body candidate. If the array is empty, an
                            // error is logged and m_bodyPosTr keeps whatever it held before.
                            m_bodyPosTr = targetModel.BodyPoint[targetModel.BodyPoint.Length - 1].transform;
                        }
                        else
                        {
                            LogSystem.Logger.LogError("target is null !");
                        }

                        // Takes whichever of the body point and HitPoint projects nearer to the
                        // screen centre. On a tie, HitPoint wins.
                        if (Vector3.Distance(m_ScrennCenter, Camera.main.WorldToScreenPoint(targetModel.HitPoint.transform.position))
                                > Vector3.Distance(m_ScrennCenter, Camera.main.WorldToScreenPoint(m_bodyPosTr.position)))
                        {
                            m_TargetTransform = m_bodyPosTr;
                        }
                        else
                        {
                            m_TargetTransform = targetModel.HitPoint.transform;
                        }
                    }

                    // Aiming starts only at an enemy whose Loaded flag is set; otherwise the
                    // target is dropped and detection retries.
                    if (m_TargetTransform != null && targetModel.Loaded)
                    {
                        Vector3 targetDir = m_TargetTransform.position - Camera.main.transform.position;
                        targetRot = Quaternion.LookRotation(targetDir);
                        // targetAngle is the look rotation's Euler angles minus the camera's local
                        // Euler angles. MoveAim then slerps the root's world rotation toward
                        // Quaternion.Euler of this value.
                        Vector3 xxx = targetRot.eulerAngles - Camera.main.transform.localEulerAngles;
                        targetAngle = xxx;
                        aimStatus = AssistAimStatus.Move;
                        // Clearing the arrival flag keeps AimMoveEnable from blocking the next
                        // steps.
                        m_IsArrTarget = false;
                    }
                    else
                    {
                        m_TargetTransform = null;
                    }
                }
            }
        }
    }

    private Vector3 m_ScrennCenter = Vector3.zero;

    // The point in sight: the first thing the view strikes, or the end of the detect distance.
    private Vector3 GetSightPoint()
    {
        Transform camera = Camera.main.transform;
        RaycastHit hit;
        // Hits only the PlayerBlockers layers; with no hit, returns the point 100 units straight
        // ahead.
        if (Physics.Raycast(new Ray(camera.position, camera.forward), out hit, detectDistance, Layers.Mask.PlayerBlockers))
        {
            return hit.point;
        }
        return camera.position + camera.forward * detectDistance;
    }

    /// <summary>
    /// Each call turns one slerp step and normally hands back to Detect, which recomputes the
    /// target next frame. Arrival needs m_IsAimed and an angle under 0.1 degrees. It then sets
    /// None, marks the target reached, clears the target and sets targetAngle to the current
    /// rotation, so the slerp that follows does not move.
    /// </summary>
    void MoveAim()
    {
        // Leaves aiming only when the player is both dragging and moving input.
        if (!AimMoveEnable() && m_bDraging)
        {
            aimStatus = AssistAimStatus.None;
            return;
        }
        if (m_IsAimed && 0.1f > Quaternion.Angle(transform.rotation, Quaternion.Euler(targetAngle)))
        {
            aimStatus = AssistAimStatus.None;
            m_IsArrTarget = true;
            m_TargetTransform = null;
            targetAngle = transform.rotation.eulerAngles;
        }
        else if (!m_IsAimed)
        {
            aimStatus = AssistAimStatus.Detect;
        }
        else
        {
            aimStatus = AssistAimStatus.Detect;
        }
        m_RootAngle = transform.localEulerAngles;
        // The offset is broadcast on "CurAngle" before the slerp below, so listeners get this
        // frame's starting angle.
        vp_GlobalEvent<Vector3>.Send("CurAngle", m_RootAngle - m_limitOrgAngles);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(targetAngle), Time.deltaTime * aimAssistSpeed);
    }

    /// <summary>
    /// Returns false when the mouse button is held and the pointer moves, or, with no button held,
    /// when any touch is in the Moved phase. It also returns false while aimed with the target
    /// already reached.
    /// </summary>
    private bool AimMoveEnable()
    {
        bool ret = true;
        if (Input.GetMouseButton(0))
        {
            if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
            {
                ret = false;
            }
        }
        else if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    ret = false;
                }
            }
        }

        if (m_IsAimed && m_IsArrTarget)
        {
            ret = false;
        }

        return ret;
    }

    private enum AssistAimStatus
    {
        None, Detect, Move, Finish
    }

    /// <summary>
    /// A value of 1 on SIGHTENEMY means aimed; any other value clears the flag.
    /// </summary>
    private void Aimed(int _value)
    {
        if (_value == 1)
        {
            m_IsAimed = true;
        }
        else
        {
            m_IsAimed = false;
        }
    }
    #endregion


    //加载配置信息
    private void LoadConfig()
    {
        // Fixed limits rather than loaded ones. Up 100 is the drag gain outside first-person mode;
        // down 45 is replaced by the weapon's aim_angle in first-person mode.
        m_DownAngle = 45f;
        m_UpAngle = 100f;
    }

    /// <summary>
    /// The unit getters return constants and use no state.
    /// </summary>
    public float GetAngleUnit()
    {
        return 10f;
    }
    public float GetSpeedUnit()
    {
        return 10f;
    }
    public Vector3 GetAnglesUpUnit()
    {
        return new Vector3(10, 20, 0);
    }

    public Vector3 GetAnglesDownUnit()
    {
        return new Vector3(-10, -20, 0);
    }


    //更新摄像机方向
    public void UpDateCameraRoot(Vector2 _value)
    {
        // Input is ignored after game over. The gain base is the weapon aim_angle in first-person
        // mode, otherwise m_UpAngle (100).
        if (PlayerDataManager.GetInstance().m_IsGameOver)
        {
            return;
        }
        float downAngle = 0f;
        if (this.m_playerData.m_IsFirst)
        {
            this.m_cameraSpeedFactor = 1f;
            this.m_DownAngle = (float)m_playerData.WeaponData.aim_angle;
            downAngle = m_DownAngle;
        }
        else
        {
            this.m_cameraSpeedFactor = 1f;
            downAngle = m_UpAngle;
        }
        // A zero drag changes neither the rotation nor the saved offset.
        if (_value != Vector2.zero)
        {
            // Very small drags get a larger scale and so less gain. At speed 50: |x| under 0.001
            // gives 2^(50/100) ≈ 1.41; under 0.002 gives 2^(50/80) ≈ 1.54; otherwise 2^(50/50) =
            // 2. For example, x = 0.01 with base 100 turns yaw by 0.01*100*2 = 2 degrees.
            float yMoveScale = 50;
            float xMoveScale = 50;
            float xInputMoveScale = Mathf.Abs(_value.x);
            if (xInputMoveScale < 0.001f)
            {
                xMoveScale = 100;
            }
            else if (xInputMoveScale < 0.002f)
            {
                xMoveScale = 80;
            }
            float yInputMoveScale = Mathf.Abs(_value.y);
            if (yInputMoveScale < 0.001f)
            {
                yMoveScale = 100;
            }
            else if (yInputMoveScale < 0.002f)
            {
                yMoveScale = 80;
            }
            // Pitch is also multiplied by yFactor (0.5 by default), and it is subtracted, so a
            // positive y drag lowers the x angle.
            float dxAngle = _value.y * (downAngle * Mathf.Pow(2, m_cameraMoveSpeed / yMoveScale)) * yFactor;
            float xxx = m_RootAngle.x - dxAngle;

            float dyAngle = _value.x * (downAngle * Mathf.Pow(2, m_cameraMoveSpeed / xMoveScale));
            float yyy = m_RootAngle.y + dyAngle;

            // Clamps each axis to origin+up limit at the top and origin+down limit (negated in
            // Start) at the bottom.
            xxx = limitValue(xxx, m_limitAnglesUp.x + m_limitOrgAngles.x, m_limitAnglesDown.x + m_limitOrgAngles.x, m_limitOrgAngles.x);
            yyy = limitValue(yyy, m_limitAnglesUp.y + m_limitOrgAngles.y, m_limitAnglesDown.y + m_limitOrgAngles.y, m_limitOrgAngles.y);

            m_RootAngle = new Vector3(xxx, yyy, 0f);
            transform.localEulerAngles = m_RootAngle;
            m_playerData.m_cureentOrAngles = m_RootAngle - m_limitOrgAngles;
        }
    }

    /// <summary>
    /// Clamps with 360-degree wraparound. With origin 0 and limits -30..30: 350 exceeds 30 and 180,
    /// so it retries as -10, which is in range and returned. 200 retries as -160, which clamps to
    /// -30, so -30 is returned. 45 is not past 180, so it returns 30.
    /// </summary>
    float limitValue(float curvalue, float limitvalueup, float limitvaluedown, float limitOrg)
    {
        if (curvalue > limitvalueup)
        {
            if (curvalue > limitOrg + 180)
            {
                float temp = limitValue(curvalue - 360, limitvalueup, limitvaluedown, limitOrg);
                if (temp <= limitvalueup + 0.5f && temp >= limitvaluedown - 0.5f)
                {
                    return temp;
                }
            }
            return limitvalueup;
        }
        else if (curvalue < limitvaluedown)
        {
            if (curvalue < limitOrg - 180)
            {
                float temp = limitValue(curvalue + 360, limitvalueup, limitvaluedown, limitOrg);
                if (temp <= limitvalueup + 0.5f && temp >= limitvaluedown - 0.5f)
                {
                    return temp;
                }
            }
            return limitvaluedown;
        }
        return curvalue;
    }
    /// <summary>
    /// Finds the signed pitch distance to -8 and the yaw distance to the origin. Each takes the raw
    /// difference or the difference minus 360, whichever is smaller in size. For example, x 350
    /// gives 358 versus -2, so -2; x 10 gives 18 versus -342, so 18. The pan starts 0.6 s later.
    /// </summary>
    public void EventGameSucess()
    {
        Vector3 curRotation = this.transform.localEulerAngles;
        if (Mathf.Abs(curRotation.x - m_vectoyRotation.x) < Mathf.Abs(curRotation.x - m_vectoyRotation.x - 360))
        {
            m_RotationDis.x = curRotation.x - m_vectoyRotation.x;
        }
        else
        {
            m_RotationDis.x = curRotation.x - m_vectoyRotation.x - 360;
        }
        if (Mathf.Abs(curRotation.y - m_limitOrgAngles.y) < Mathf.Abs(curRotation.y - m_limitOrgAngles.y - 360))
        {
            m_RotationDis.y = curRotation.y - m_limitOrgAngles.y;
        }
        else
        {
            m_RotationDis.y = curRotation.y - m_limitOrgAngles.y - 360;
        }
        m_RotationDis.z = curRotation.z - m_limitOrgAngles.z;
        TimerUtil.In(0.6f, GameSucessDelay);
    }

    private void GameSucessDelay()
    {
        // The rotation runs for 1 second, and the position lerp runs for 3 seconds.
        StartCoroutine("lerpRotation", 1f);
        StartCoroutine(InterpolationChange(this.gameObject, m_vectoyPosition, Vector3.zero, 3));
    }

    /// <summary>
    /// Each frame rotates by -distance*deltaTime/duration on x and y, so over the duration the
    /// steps add up to about -m_RotationDis. The z angle is cancelled each frame.
    /// </summary>
    private IEnumerator lerpRotation(float _value)
    {
        for (float t = _value; t > 0; t -= Time.deltaTime)
        {
            transform.Rotate(new Vector3(-m_RotationDis.x * Time.deltaTime / _value, -m_RotationDis.y * Time.deltaTime / _value, -transform.localEulerAngles.z));
            yield return null;
        }
    }

    /// <summary>
    /// Only the position moves, toward m_vectoyPosition, and only when _position is non-zero. The
    /// lerp factor _time*deltaTime is 3*deltaTime, about 0.05 per frame at 60 fps.
    /// </summary>
    private IEnumerator InterpolationChange(GameObject _gameobject, Vector3 _position, Vector3 _rotation, float _time)
    {
        for (float t = _time; t > 0; t -= Time.deltaTime)
        {
            if (_position != Vector3.zero)
            {
                transform.localPosition = Vector3.Lerp(this.transform.localPosition, m_vectoyPosition, _time * Time.deltaTime);
            }
            yield return null;
        }
    }
}
