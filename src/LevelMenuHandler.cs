using UnityEngine;

/// <summary>
/// Opens the level menu that matches each level state. The literal indices must equal each menu's
/// MenuIndex: paused 0, finished 2, failed 3.
/// </summary>
public class LevelMenuHandler : MonoBehaviour, IMessageListener<LevelStateChangedMessage>
{
    protected MenuManager m_MenuManager;
    
    public void OnReceiveMessage(LevelStateChangedMessage a_Message)
    {
        // All menus are closed first, so at most one stays open. Any other state, such as Run,
        // leaves none open.
        this.m_MenuManager.LeaveAllMenus();
        
        if(LevelManager.Instance.LevelState == LevelStateEnum.Paused)
        {
            this.m_MenuManager.EnterMenu(0);
        }
        else if(LevelManager.Instance.LevelState == LevelStateEnum.Failed)
        {
            this.m_MenuManager.EnterMenu(3);
        }
        else if(LevelManager.Instance.LevelState == LevelStateEnum.Finished)
        {
            this.m_MenuManager.EnterMenu(2);
        }
    }
    
    protected void Awake()
    {
        // Expects a MenuManager on the same GameObject.
        this.m_MenuManager = this.GetComponent<MenuManager>();
    }
    
    protected void OnEnable()
    {
        MessageManager.levelStateChangedMessage.Register(this);
    }
    
    protected void OnDisable()
    {
        MessageManager.levelStateChangedMessage.Unregister(this);
    }
}
