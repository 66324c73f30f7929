/*
 * Registers a handler for "GlobalMessageType" messages in Awake and removes it in OnDestroy.
 * VictorNow and FailNow send a victory or death action event with argument 11, which lets a level
 * result be triggered by hand.
 */
using UnityEngine;
using LogSystem;

public class DebugManager : MonoBehaviour {

	
	void Awake()
	{
		RegisterAllMessage();
	}
	void RegisterAllMessage()
	{
		vp_GlobalEvent<GameDefine.MessageType,object>.Register("GlobalMessageType",new vp_GlobalCallback<GameDefine.MessageType,object> (EventMessageHandle));
	}
	void OnDestroy()
	{
		UnRegisterAllMessage();
	}
	void UnRegisterAllMessage()
	{
		// A new delegate for the same method and target is equal to the one that was registered.
		vp_GlobalEvent<GameDefine.MessageType,object>.Unregister("GlobalMessageType",new vp_GlobalCallback<GameDefine.MessageType,object> (EventMessageHandle));
	}
	void Start()
	{
		if (!Init())
		{
			LogSystem.Logger.LogError("Init failed !");
		}
	}
	bool Init()
	{
		return true;
	}
	void EventMessageHandle(GameDefine.MessageType _msgType,object _arg )
	{
		// The switch has no cases, so every message is ignored for now.
		switch (_msgType) {
	
			
		}
	}
	// Update is called once per frame
	void Update ()
	{
	}

	public void VictorNow()
	{
		
		vp_GlobalEvent<GameDefine.ActionEvent ,int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Victory,11);
		
	}
	public void FailNow()
	{
		
		vp_GlobalEvent<GameDefine.ActionEvent ,int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead,11);
		
	}

	
}
