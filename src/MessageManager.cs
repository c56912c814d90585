/*
 * Holds one static MessageSender per message type as the program's shared message bus. Listeners
 * register on a field, and senders call SendMessage on it. The fields are static, so they live
 * apart from any instance and across scene loads. Per-scene listeners such as LevelManager
 * unregister when disabled. The component itself only keeps one persistent instance and destroys
 * any later copy.
 */
using UnityEngine;

public class MessageManager : MonoBehaviour 
{
	public static MessageSender<MechanismSwitchMessage> mechanismSwitchMessage = new MessageSender<MechanismSwitchMessage>();
	
	public static MessageSender<CherryRegisterMessage> cherryRegisterMessage = new MessageSender<CherryRegisterMessage>();
	public static MessageSender<CherryTouchedMessage> cherryTouchedMessage = new MessageSender<CherryTouchedMessage>();
	
	public static MessageSender<FeatherRegisterMessage> featherRegisterMessage = new MessageSender<FeatherRegisterMessage>();
	public static MessageSender<FeatherTouchedMessage> featherTouchedMessage = new MessageSender<FeatherTouchedMessage>();

	public static MessageSender<CheckPointRegisterMessage> checkPointRegisterMessage = new MessageSender<CheckPointRegisterMessage>();
	public static MessageSender<CheckPointTouchedMessage> checkPointTouchedMessage = new MessageSender<CheckPointTouchedMessage>();

	public static MessageSender<FinishedMessage> finishedMessage = new MessageSender<FinishedMessage>();
	
	public static MessageSender<DieMessage> dieMessage = new MessageSender<DieMessage>();
	
	public static MessageSender<LevelStateChangedMessage> levelStateChangedMessage = new MessageSender<LevelStateChangedMessage>();
	
	public static MessageSender<MapStateChangedMessage> mapStateChangedMessage = new MessageSender<MapStateChangedMessage>();
	
	public static MessageSender<AudioVolumeChangedMessage> audioVolumeChangedMessage = new MessageSender<AudioVolumeChangedMessage>();
	
	#region instance singleton
	
	static MessageManager s_Instance = null;
	public static MessageManager Instance
	{
		get
		{
			return s_Instance;	
		}
	}
	
	#endregion
	
	protected void Awake()
	{
		if(s_Instance == null)
		{
			s_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
