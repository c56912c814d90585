/*
 * Listens for level state changes and swaps the menus of the MenuManager on the same GameObject.
 * It first closes every open menu, then opens the paused, failed or finished menu to match the new
 * state.
 */
using UnityEngine;

/// <summary>
/// Opens the level menu that matches each level state, by the LevelMenuEnum value that is that
/// menu's MenuIndex.
/// </summary>
public class LevelMenuHandler : MonoBehaviour, IMessageListener<LevelStateChangedMessage>
{
    protected MenuManager m_MenuManager;
    
    public void OnReceiveMessage(LevelStateChangedMessage a_Message)
    {
        // Closing first means any state with no branch here, such as Run, leaves no menu open.
        this.m_MenuManager.LeaveAllMenus();
        
        if(LevelManager.Instance.LevelState == LevelStateEnum.Paused)
        {
            this.m_MenuManager.EnterMenu((int) LevelMenuEnum.Paused);
        }
        else if(LevelManager.Instance.LevelState == LevelStateEnum.Failed)
        {
            this.m_MenuManager.EnterMenu((int) LevelMenuEnum.Failed);
        }
        else if(LevelManager.Instance.LevelState == LevelStateEnum.Finished)
        {
            this.m_MenuManager.EnterMenu((int) LevelMenuEnum.Finished);
        }
    }
    
    protected void Awake()
    {
        // Awake runs before OnEnable, so the manager is set before registration lets any message
        // arrive.
        this.m_MenuManager = this.GetComponent<MenuManager>();
    }
    
    protected void OnEnable()
    {
        // Registered only while enabled, so a disabled handler receives no state changes.
        MessageManager.levelStateChangedMessage.Register(this);
    }
    
    protected void OnDisable()
    {
        MessageManager.levelStateChangedMessage.Unregister(this);
    }
}
