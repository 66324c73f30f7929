using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item button of the battle screen, for the item the scene gives it: shows how many the player
/// holds and uses one. A grenade is thrown from the right hand toward the sight, where it explodes
/// (Grenades); a rocket flies to the point in sight and blasts what is in its range (Explosion); a
/// medkit heals by its item row. With none left the item's buy board opens (BuyItemNotice).
/// </summary>
public class ItemButton : MonoBehaviour
{
    // How far a grenade flies when the sight is on nothing nearer.
    private const float THROW_RANGE = 20f;

    public GameDefine.itemIDs m_item;

    private Text m_numText;

    void Awake()
    {
        m_numText = transform.Find("NumText").GetComponent<Text>();
        GetComponent<Button>().onClick.AddListener(Use);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, UpdateUI);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, UpdateUI);
    }

    void Start()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        m_numText.text = ItemManager.instance.getItemNumById((int)m_item).ToString();
    }

    private void Use()
    {
        if (PlayerDataManager.GetInstance().m_IsGameOver)
        {
            return;
        }
        if (ItemManager.instance.getItemNumById((int)m_item) <= 0)
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ItemBuyBoard, true);
            vp_GlobalEvent<GameDefine.itemIDs>.Send(EventName.ITEM_BUY_BOARD, m_item);
            return;
        }
        ItemManager.instance.AddItem((int)m_item, -1);
        UpdateUI();
        PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        Vector3 target = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
        switch (m_item)
        {
            case GameDefine.itemIDs.E_Grenades:
                Grenades grenade = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYERGRENADE).GetComponent<Grenades>();
                grenade.initGrenades(player.m_rightHand.gameObject, DamageInfo.DamageType.PlayerExplosion, player.ItemData1);
                grenade.ThrowGrenades(Vector3.MoveTowards(Camera.main.transform.position, target, THROW_RANGE));
                break;
            case GameDefine.itemIDs.E_RPG:
                GameObject rocket = ResoucesLoading.Instance.Instantiate(ResoucesLoading.RPG_PRO, player.m_rightHand.transform.position, Quaternion.identity);
                vp_TargetEvent<DamageInfo.DamageType, ItemUseData, Vector3>.Send(rocket, EventName.CREATE_AVATARBOMB, DamageInfo.DamageType.PlayerExplosion, player.ItemData2, target);
                break;
            case GameDefine.itemIDs.E_Cure:
                player.ChangeHp((int)(item_use.Instance().getFloatById(player.ItemData3.Item_ID, "item_HP") * (1 + player.ItemData3.AddFactor)));
                break;
        }
    }
}
