/*
 * Drives the world-space coin shown where a drop happens, which then hands over to a screen-space
 * copy. A targeted SETCOLLECTDATA event delivers the count and a ground point; Init shows the
 * object, plays a drop sound and schedules Play2D at 0.8 s and removal at 1.3 s. Play2D spawns the
 * 2D effect listed in the active_collect_local table, places it over this coin on the UI and
 * passes the count on before starting it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//金币飞出
public class TicketEffectIn3D : MonoBehaviour
{
    private GameObject m_gameObject;
    private Vector3 m_ground = new Vector3(0, 0, 0);
    private int m_num;

    private void Awake()
    {
        m_gameObject = gameObject;
        vp_TargetEvent<int, Vector3>.Register(gameObject, EventName.SETCOLLECTDATA, SetData);
    }

    private void OnDestroy()
    {
        vp_TargetEvent<int, Vector3>.Unregister(gameObject, EventName.SETCOLLECTDATA, SetData);
    }

    public void Init()
    {
        m_gameObject.SetActive(true);

		// 随机播放掉落音效
		float _helper = Random.Range(0f, 100f);
        if (_helper < 50)
        {
            AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_02", audio);
        }
        else
        {
            AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_01", audio);
        }

        
        TimerUtil.In(0.8f, Play2D);
        TimerUtil.In(1.3f, RemoveSelf);
    }

    void SetData(int _num, Vector3 _ground)
    {
        m_num = _num;
        m_ground = _ground;
    }
    void RemoveSelf()
    {
        ResoucesLoading.Instance.Remove(transform);

    }
    private void Play2D()
    {
        var _effectId = active_collect_local.Instance().getById(SaveManager.Instance.GetCollectDropID().ToString(), "effect_id_2D");
        GameObject _effect2d = ResoucesLoading.Instance.Instantiate(_effectId);

        _effect2d.transform.position = gameObject.transform.position + transform.up * 15;
        _effect2d.transform.rotation = gameObject.transform.rotation;
        _effect2d.transform.SetParent(BattleUIManager.Instance.GetJoystick().transform);
        _effect2d.transform.localScale = Vector3.one;

        Vector3 _worldPos = transform.position;
        // The world position goes through the main camera to screen pixels, then back through the
        // joystick UI camera to world space, so the 2D effect appears over this coin; z is then
        // set to 0.
        Vector3 _screenPos = Camera.main.camera.WorldToScreenPoint(_worldPos);
        Vector3 _canvasPos = BattleUIManager.Instance.GetJoystickCamera().ScreenToWorldPoint(_screenPos);

        _canvasPos.z = 0;

        _effect2d.transform.position = _canvasPos;

        
        vp_TargetEvent<int>.Send(_effect2d, EventName.SETCOLLECTDATA, m_num, vp_TargetEventOptions.DontRequireReceiver);
        TicketEffectIn2D _tick = _effect2d.GetComponent<TicketEffectIn2D>();
        _tick.Init();
    }
}
