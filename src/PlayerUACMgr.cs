/*
 * Spawns an object when the global MSG_CREATE_PLAYERUAC message arrives. The message key selects a
 * prefab name from the uac table, and the prefab is loaded from Resources under actor/player. It
 * is instantiated with a UACController at the player's position, and CREATE_DRONE_SKILL is
 * announced. The handler is registered in Awake and removed in OnDestroy.
 */
using System;
using UnityEngine;

public class PlayerUACMgr : MonoBehaviour
{
    private void Awake()
    {
        RegisterAllMessage();
    }

    private void RegisterAllMessage()
    {
        vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", new vp_GlobalCallback<GameDefine.MessageType, object>(EventMessageHandle));
    }

    private void OnDestroy()
    {
        UnRegisterAllMessage();
    }

    private void UnRegisterAllMessage()
    {
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", new vp_GlobalCallback<GameDefine.MessageType, object>(EventMessageHandle));
    }

    private void Start()
    {
        if (!Init())
        {
            LogSystem.Logger.LogError("Init failed !");
        }
    }

    private bool Init()
    {
        return true;
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        GameDefine.MessageType type = _msgType;
        if (type == GameDefine.MessageType.MSG_CREATE_PLAYERUAC)
        {
            // _arg must be a boxed int; it is turned into a string to look up the uac_prefab
            // column.
            int key = (int)_arg;
            PlayerData playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            string id = uac.Instance().getById(key.ToString(), "uac_prefab");
            if (id == null)
            {
                Debug.Log("name is null! name:" + id);
            }
            GameObject original = Resources.Load("actor/player/" + id) as GameObject;
            // Resources.Load returns null when nothing exists at the path, and that case only
            // logs.
            if (original != null)
            {
                GameObject go = UnityEngine.Object.Instantiate(original) as GameObject;
                go.AddComponent<UACController>();
                // Only the position comes from the player; the rotation stays the prefab's own.
                go.transform.position = playerData.transform.position;
                vp_GlobalEvent.Send(EventName.CREATE_DRONE_SKILL);
            }
            else
            {
                Debug.Log("DroneObj is null !");
            }
        }
    }

    private void Update()
    {
    }
}
