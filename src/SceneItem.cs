/*
 * Marks a pickup in the scene that is removed when anything on the Police layer reaches it.
 * Contact is detected by trigger, by collision, or by an overlap test on each physics step. On
 * contact, the pickup sends the destroy and create events and destroys itself.
 */
using UnityEngine;

public class SceneItem : MonoBehaviour
{
    private bool isEnter;

    void OnTriggerEnter(Collider other)
    {
        if (!isEnter && other.gameObject.layer == Layers.Police)
        {
            // isEnter makes sure the events go out once, even if several detection paths fire
            // before the object is gone.
            isEnter = true;
            LogSystem.Logger.Log("Trigger");
            vp_GlobalEvent.Send("SceneItemDestroy");
            vp_GlobalEvent.Send("SceneItemCreate");
            Destroy(gameObject);
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (!isEnter && collision.gameObject.layer == Layers.Police)
        {
            isEnter = true;
            LogSystem.Logger.Log("Collision");
            vp_GlobalEvent.Send("SceneItemDestroy");
            vp_GlobalEvent.Send("SceneItemCreate");
            Destroy(gameObject);
        }
    }
    void FixedUpdate()
    {
        if (!isEnter)
        {
            Ray ray = new Ray(transform.position, transform.forward);
            // The layer mask limits the overlap test to Police colliders within 0.5 units of the
            // item's position; only the ray's origin is used.
            Collider[] hitColliders = Physics.OverlapSphere(ray.origin, 0.5f, 1 << Layers.Police);
            foreach (Collider collider in hitColliders)
            {
                if (collider.gameObject.layer == Layers.Police)
                {
                    isEnter = true;
                    vp_GlobalEvent.Send(EventName.SCENEITEMDESTROY);
                    vp_GlobalEvent.Send(EventName.SCENEITEMCREATE);
                    Destroy(gameObject);
                    break;
                }
            }
        }
    }
}
