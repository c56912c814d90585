// This file contains all message classes that are used by the game.
//
// Because (as opposed to C++), C# sadly doesn't support template classes, 
// every message has to be implemented separately.

using UnityEngine;

/** <summary>
  * A message that is sent when a particular cherry is registered.
  * </summary>
  */
public class CherryRegisterMessage : Message
{
	public Cherry cherry;
}

/** <summary>
  * A message that is sent when the player has retrieved a particular cherry.
  * </summary>
  */
public class CherryTouchedMessage : Message
{
	public Cherry cherry;
}

/** <summary>
  * A message that is send when the player falls off a cliff or similar.
  * </summary>
  */
public class DieMessage : Message
{
}

/** <summary>
  * A message that is sent when a particular feather is registered.
  * </summary>
  */
public class FeatherRegisterMessage : Message
{
	public Feather feather;
}

/** <summary>
  * A message that is sent when a particular feather is collected.
  * </summary>
  */
public class FeatherTouchedMessage : Message
{
	public Feather feather;
}

/** <summary>
  * A message that is sent when the player has finished a level.
  * </summary>
  */
public class FinishedMessage : Message
{
}

/** <summary>
  * A message that is sent when a specific spawn point is registered.
  * </summary>
  */
public class CheckPointRegisterMessage : Message
{
	public CheckPoint levelSpawnPoint;
}

/** <summary>
  * A message that is sent when the player touches a spawn point.
  * </summary>
  */
public class CheckPointTouchedMessage : Message
{
	public CheckPoint checkPoint;
}

/** <summary>
  * A message that is sent when the state of a level changes.
  * </summary>
  */
public class LevelStateChangedMessage : Message
{
}

/** <summary>
  * A message that is sent when the state of the map changes.
  * </summary>
  */
public class MapStateChangedMessage : Message
{
}

/** <summary>
  * A message that informs about the switching of a linked mechanism.
  * </summary>
  */
public class MechanismSwitchMessage : Message
{
	/// <summary>
	/// Identifies the receiving mechanism; switches and mechanisms sharing an index are linked.
	/// </summary>
	public int mechanismIndex;
	public bool isOn;
}
