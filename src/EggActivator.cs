/*
 * On Awake, enables LevelEgg and disables MapEgg when eggMode is Level, and does the reverse for
 * any other mode.
 */
using UnityEngine;

public class EggActivator : MonoBehaviour
{
	public EggMode eggMode;
	
	protected void Awake()
	{
		LevelEgg l_LevelEgg = GetComponent<LevelEgg>();
		MapEgg l_MapEgg = GetComponent<MapEgg>();
		
		if (eggMode == EggMode.Level)
		{
			l_LevelEgg.enabled = true;
			l_MapEgg.enabled = false;
		}
		else
		{
			l_LevelEgg.enabled = false;
			l_MapEgg.enabled = true;
		}
	}
}
