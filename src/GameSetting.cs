using UnityEngine;

public class GameSetting : MonoBehaviour
{
    public static int GAME_FPS = 30;

	// Use this for initialization
	void Start ()
	{
	    // Fixed at startup; changing GAME_FPS later has no effect until another Start runs.
	    Application.targetFrameRate = GAME_FPS;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
