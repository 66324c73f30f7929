using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Title-screen start. A click on the title starts the game.
/// </summary>
public class EnterGame : MonoBehaviour,IPointerClickHandler {

    public string haha;
	// Use this for initialization
	void Start () {


    }

    public void OnPointerClick(PointerEventData eventData)
    {
        TitleMain.Instance.StartGame();
    }

    // Update is called once per frame
    void Update () {
        
	}
}
