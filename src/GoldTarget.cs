/*
 * Listens on its own object for the gold-effect event and spawns a floating 3D gold effect above
 * it that shows the amount.
 */
using UnityEngine;

// Shows the gold an enemy or balloon drops, as TicketTarget does for collection tickets.
public class GoldTarget : MonoBehaviour
{
    private void Awake()
    {
        vp_TargetEvent<int>.Register(gameObject, EventName.GOLDEFFECTCREATE, GoldEffectCreate);
    }

    private void OnDestroy()
    {
        vp_TargetEvent<int>.Unregister(gameObject, EventName.GOLDEFFECTCREATE, GoldEffectCreate);
    }

    private void GoldEffectCreate(int _num)
    {
        // Nothing shows for a disabled script, an inactive object, or an amount of zero or less.
        if (!enabled || !gameObject.activeSelf || _num <= 0)
        {
            return;
        }
        // The effect spawns 1.5 units along the object's up axis and keeps its rotation.
        GameObject effect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GoldEffect3D, transform.position + transform.up * 1.5f, transform.rotation);
        UnityEngine.UI.Text text = effect.GetComponentInChildren<UnityEngine.UI.Text>();
        if (text != null)
        {
            text.text = "+" + _num;
        }
    }
}
