/** <summary>
  * A map location whose level keeps statistics.
  * </summary>
  */
public class ChuckMapLocation : MapLocation {
	protected LevelStatisticsStorage m_LevelStatisticsStorage;
	
	/** <summary>
	  * Gets the state and storage of the level.
	  * </summary> 
	  */
	public override LevelStatusStorage LevelStorage
	{
		get { return m_LevelStatisticsStorage; }
	}
	
	/** <summary>
	  * Gets the corrsesponding <see cref="LevelStatisticsStorage"/> of the location.
	  * </summary> 
	  */
	public LevelStatisticsStorage LevelStatistics
	{
		get { return m_LevelStatisticsStorage; }
	}
	
	/** <summary>
	  * Initializes all state permanet variables.
	  * </summary>
	  */
	public override void InitializeState()
	{
		// The storage is rebuilt on every call from the current slot, map number and level number,
		// so call this again after the slot changes.
		m_LevelStatisticsStorage = new LevelStatisticsStorage(CurrentLocationsStorage.CurrentSlot, this.Map().mapNumber, this.levelNumber);
	}
}
