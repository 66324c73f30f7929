using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The grenade button of the battle screen: shows the grenades the player holds and throws one
/// from the right hand toward the sight, where it explodes (Grenades); with none left the item's
/// buy board opens (BuyItemNotice).
/// </summary>
public class GrenadeButton : MonoBehaviour
{
    // How far a grenade flies when the sight is on nothing nearer.
    private const float THROW_RANGE = 20f;
    private const int ITEM_ID = (int)GameDefine.itemIDs.E_Grenades;

    private Text m_numText;

    void Awake()
    {
        m_numText = transform.Find("NumText").GetComponent<Text>();
        GetComponent<Button>().onClick.AddListener(Throw);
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
        m_numText.text = ItemManager.instance.getItemNumById(ITEM_ID).ToString();
    }

    private void Throw()
    {
        if (PlayerDataManager.GetInstance().m_IsGameOver)
        {
            return;
        }
        if (ItemManager.instance.getItemNumById(ITEM_ID) <= 0)
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ItemBuyBoard, true);
            vp_GlobalEvent<GameDefine.itemIDs>.Send(EventName.ITEM_BUY_BOARD, GameDefine.itemIDs.E_Grenades);
            return;
        }
        ItemManager.instance.AddItem(ITEM_ID, -1);
        UpdateUI();
        PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        Transform sight = Camera.main.transform;
        RaycastHit hit;
        Vector3 target = Physics.Raycast(new Ray(sight.position, sight.forward), out hit, THROW_RANGE, Layers.Mask.PlayerBlockers)
            ? hit.point : sight.position + sight.forward * THROW_RANGE;
        Grenades grenade = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYERGRENADE).GetComponent<Grenades>();
        grenade.initGrenades(player.m_rightHand.gameObject, DamageInfo.DamageType.PlayerExplosion, player.ItemData1);
        grenade.ThrowGrenades(target);
    }
}
