/*
 * Free gift popup. Pressing its button unlocks weapon 1302, shows a new-weapon tip for that id,
 * sends HIDE_FREE_GIFT and destroys the popup's parent at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeGiftBoard : MonoBehaviour
{

    private Button m_getButton;

    void Awake()
    {
        m_getButton = transform.Find("GiftBoard/BuyButton").GetComponent<Button>();
        m_getButton.onClick.AddListener(Get);
    }

    void OnDestory()
    {
        m_getButton.onClick.RemoveAllListeners();
    }

    void Get()
    {
        WeaponDataManager.instance.weaponUnLock(1302);
        GameObject go = PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewWeaponTip, null);
        NewWeaponBoard tip = go.GetComponent<NewWeaponBoard>();
        // The tip takes a list, so the single unlocked id is wrapped in one.
        List<int> weaponIds = new List<int>();
        weaponIds.Add(1302);
        tip.SetWeaponID(weaponIds, EN_WEAPONTIPTYPE.e_GetSuccess);
        vp_GlobalEvent.Send(EventName.HIDE_FREE_GIFT);
        DestroyImmediate(this.transform.parent.gameObject);

    }

}
