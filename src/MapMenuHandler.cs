/*
 * On every map state change it closes all menus of the MenuManager on the same GameObject, and
 * reopens the paused map menu only when the new state is MapMenu.
 */
using UnityEngine;

public class MapMenuHandler : MonoBehaviour, IMessageListener<MapStateChangedMessage>
{
    protected MenuManager m_MenuManager;
    
    public void OnReceiveMessage(MapStateChangedMessage a_Message)
    {
        this.m_MenuManager.LeaveAllMenus();
        
        if(MapManager.Instance.MapState == MapState.MapMenu)
        {
            this.m_MenuManager.EnterMenu((int) MapMenuEnum.Paused);
        }
    }
    
    protected void Awake()
    {
        this.m_MenuManager = this.GetComponent<MenuManager>();
    }
    
    protected void OnEnable()
    {
        // Registered only while enabled, so a disabled handler receives no messages.
        MessageManager.mapStateChangedMessage.Register(this);
    }
    
    protected void OnDisable()
    {
        MessageManager.mapStateChangedMessage.Unregister(this);
    }
}
