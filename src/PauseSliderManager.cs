/*
 * Links the pause menu's touch sensitivity slider to the camera speed; the slider value times 100
 * gives the speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseSliderManager : MonoBehaviour {

	private float m_max = 100f;

	void Start() {
		 // The stored sensitivity is truncated to an integer, then divided by 100, so 55 becomes
		 // 0.55.
		 GetComponent<Slider>().value = (int)PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen / m_max;
	}

	public void AddButtonPress() {
		// Each press moves the slider by 0.01, which is one speed unit; Slider clamps the value to
		// its own min and max.
		GetComponent<Slider>().value = GetComponent<Slider>().value + 0.01f;
		setCameraSpeed(GetComponent<Slider>().value);
	}

	public void MinButtonPress() {
		GetComponent<Slider>().value = GetComponent<Slider>().value - 0.01f;
		setCameraSpeed(GetComponent<Slider>().value);
	}

	public void setCameraSpeed(float value) {
		// Looks up CameraRoot by name on every call; a value of 0.56 gives a speed of 56.
		GameObject.Find("CameraRoot").GetComponent<CameraRootController>().CameraMoveSpeed = (value * m_max);
	}

}
