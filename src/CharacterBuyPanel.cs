/*
 * Starts an SDK purchase of the e_Female kind when the buy button is clicked. A completed payment
 * for that kind saves role 2 and hides the button. The button listener and the payment event are
 * both attached only while the panel is enabled, so a callback that arrives while it is disabled
 * is not handled.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharacterBuyPanel : MonoBehaviour {

    Button m_buyButton;

    void Awake() {
        m_buyButton = transform.Find("CharacterInfoBoard/BuyButton").GetComponent<Button>();
    }

    void OnEnable() {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);
        m_buyButton.onClick.AddListener(Buy);
    }

    void OnDisable() {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);
        // RemoveAllListeners clears every listener on this button, including any added by other
        // components, not only Buy.
        m_buyButton.onClick.RemoveAllListeners();
    }

    void OnPayCallBack(BuyManager.EN_KindType kindID, EN_PAYSTATE state) {
        // Payments for other kinds, or in any state other than Complete, are ignored.
        if (kindID == BuyManager.EN_KindType.e_Female && state == EN_PAYSTATE.Complete) {
            GetCharacter();
            m_buyButton.gameObject.SetActive(false);
        }
    }

    void Buy() {
        AudioMusicManager.PlayEffectByID("UI_button");
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_Female, "0", EN_PAYMENT.SDK);
    }

    void GetCharacter() {
        SaveManager.Instance.SaveRole((ObscuredInt)2);
    }

}
