/*
 * Button handlers that destroy the parent panel; Commit first re-sends the MarchManager HTTP
 * request.
 */
using UnityEngine;

public class CommitScore : MonoBehaviour {
    public void Close()
    {
        Destroy(this.transform.parent.gameObject);
    }
    public void Commit()
    {
        MarchManager.Instance.ReHttpRequest();
        Destroy(this.transform.parent.gameObject);

    }
}
