/*
 * Shows a 0-to-1 progress value as a whole-number percentage in a Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowProgressText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void SetProgressText(float value) {
		// The cast truncates, so 0.999 shows 99.
		GetComponent<Text>().text = ((int)(value * 100)).ToString();
	}
}
