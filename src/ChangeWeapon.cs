using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The weapon panel of the battle screen: the bullets left in the magazine, the reload progress and
/// the button that takes up the next weapon the player carries. Each shot uses a bullet; an empty
/// magazine is refilled after the weapon's reload time (wpnConfig magazine_size, reload_speed).
/// </summary>
public class ChangeWeapon : MonoBehaviour
{
    private Text m_bulletText;
    private Image m_progress;
    private int m_bulletNum;
    private float m_reloadTime;
    private float m_reloadLeft;
    private int m_weaponIndex;

    void Awake()
    {
        m_bulletText = transform.Find("BulletNum").GetComponent<Text>();
        m_progress = transform.Find("ReloadProgress").GetComponent<Image>();
        transform.Find("ChangeButton").GetComponent<Button>().onClick.AddListener(NextWeapon);
    }

    void Start()
    {
        SetBulletNum(0, Magazine());
        SetImageProgress(1);
    }

    void Update()
    {
        if (m_reloadLeft <= 0)
        {
            return;
        }
        m_reloadLeft -= Time.deltaTime;
        SetImageProgress(1 - Mathf.Max(m_reloadLeft, 0) / m_reloadTime);
        if (m_reloadLeft <= 0)
        {
            SetBulletNum(0, Magazine());
        }
    }

    public void Fire(int _bulletType)
    {
        if (m_reloadLeft > 0 || m_bulletNum <= 0 || PlayerDataManager.GetInstance().m_IsGameOver)
        {
            return;
        }
        // The last bullet starts the reload.
        SetBulletNum(_bulletType, m_bulletNum - 1);
        Camera.main.GetComponent<FPSCameraController>().ShootFire();
    }

    // An empty magazine starts a reload.
    public void SetBulletNum(int _bulletType, int _num)
    {
        m_bulletNum = _num;
        m_bulletText.text = _num.ToString();
        if (_num <= 0)
        {
            Reload();
        }
    }

    public void SetImageProgress(float _progress)
    {
        m_progress.fillAmount = _progress;
    }

    // Refills the magazine after the reload time, unless a reload runs or it is full.
    public void Reload()
    {
        if (m_reloadLeft > 0 || m_bulletNum >= Magazine())
        {
            return;
        }
        m_reloadTime = wpnConfig.Instance().getFloatById(WeaponConfigId(), "reload_speed");
        m_reloadLeft = m_reloadTime;
        SetImageProgress(0);
    }

    // Takes up the next carried weapon, whose magazine is then loaded.
    private void NextWeapon()
    {
        PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        if (player.P_weapondata.Length < 2 || PlayerDataManager.GetInstance().m_IsGameOver)
        {
            return;
        }
        m_weaponIndex = (m_weaponIndex + 1) % player.P_weapondata.Length;
        player.ChangeWeapon(m_weaponIndex);
        Camera.main.GetComponent<FPSCameraController>().ChangeWeapon();
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_CHANGEWEAPONDONE, null);
        m_reloadLeft = 0;
        BattleUIManager.Instance.ChangeWeapon();
    }

    private int Magazine()
    {
        return wpnConfig.Instance().getIntById(WeaponConfigId(), "magazine_size");
    }

    // Weapon ids above 10000 carry the level in their last three digits: 12005 is weapon 12.
    private string WeaponConfigId()
    {
        PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        int id = player.HeroData1.hero_cur_weaponID;
        return (id > 10000 ? id / 1000 : id).ToString();
    }
}
