using UnityEngine;
using UnityEngine.EventSystems;

//减号点击UI触发脚本
public class ChangeFunc : MonoBehaviour, IPointerClickHandler
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Clicks are taken and ignored, which still stops them reaching handlers below this object.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
    }
}
