using UnityEngine;

using LogSystem;

/// <summary>
/// Listens for targeted messages on this object; no message type is handled yet, so every message
/// is ignored.
/// </summary>
public class DestoryEffect : MonoBehaviour {

	//! @name Mono methods
	//! @{
	void Awake()
	{
		RegisterAllMessage();
	}

	// Use this for initialization
	void Start () {	
		if(Init() == false)
		{
			Logger.LogError("Init failed !");
		}
	}

	void OnDestroy()
	{
		UnRegisterAllMessage();
	}

	// Update is called once per frame
	void Update () {
	}

	//! @}

	//! @name event methods
	//! @{
	void RegisterAllMessage()
	{
		// The register in Awake pairs with the unregister in OnDestroy, so no handler is left
		// pointing at a destroyed object.
		vp_TargetEvent<GameDefine.MessageType , object>.Register(gameObject , "TargetMessageType" , EventMessageHandle);
	}

	void UnRegisterAllMessage()
	{
		vp_TargetEvent<GameDefine.MessageType , object>.Unregister(gameObject , "TargetMessageType" , EventMessageHandle);
	}

	//! @}

	//! @name private methods
	//! @{
	bool Init()
	{

		return true;
	}
	void EventMessageHandle(GameDefine.MessageType _msgType , System.Object _arg)
	{
		switch(_msgType)
		{

		}
	}
	//! @}
}
