using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Title-screen start. It starts the game once on load and again on any click.
/// </summary>
public class EnterGame : MonoBehaviour,IPointerClickHandler {

    public string haha;
	// Use this for initialization
	void Start () {
        // Runs as soon as the object starts, so no click is needed.
        TitleMain.Instance.StartGame();


    }

    public void OnPointerClick(PointerEventData eventData)
    {
        TitleMain.Instance.StartGame();
    }

    // Update is called once per frame
    void Update () {
        
	}
}
