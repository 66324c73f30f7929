/*
 * Spawns the current drone's active-skill effect as a hidden child at the player's position. It
 * then shows or hides that effect whenever the SHOW_DRONE_SKILL_EFFECT global event arrives with
 * true or false, as sent by the drone skill button.
 */
using UnityEngine;

public class DroneSkillEffect : MonoBehaviour 
{
    public GameObject m_drone1Prefeb;
    public GameObject m_drone2Prefab;
    public GameObject m_drone3Prefab;

    private GameObject m_effectObj;

	// Use this for initialization
	void Start ()
    {
        PlayerData _player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        // The handler is registered before the effect object exists and is unregistered in
        // OnDestroy.
        vp_GlobalEvent<bool>.Register(EventName.SHOW_DRONE_SKILL_EFFECT, ShowEffect);
        GameObject _prefab = null;
        // Drone ID 0 creates no effect object; drones 101, 201 and 202 each pick their own prefab.
        if(SaveManager.Instance.CurDrone()!=0){
            int _d = SaveManager.Instance.CurDrone();
            switch (_d)
            {
                 case 101:
                    _prefab = m_drone1Prefeb;
                    break;
             
                case 201:
                    _prefab = m_drone2Prefab;
                    break;
                case 202:
                    _prefab = m_drone3Prefab;
                    break;
            }      
            m_effectObj = Instantiate(_prefab, _player.transform.position, transform.rotation) as GameObject;
            m_effectObj.SetActive(false);
            m_effectObj.transform.parent = transform;
        }
	}

    private void ShowEffect(bool _show)
    {
        m_effectObj.SetActive(_show);
    }

    private void OnDestroy()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.SHOW_DRONE_SKILL_EFFECT, ShowEffect);
    }
}
