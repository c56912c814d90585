using UnityEngine;

/** <summary>
  * A class for loading common resources and holding references to them which are needed throughout the game.
  * </summary>
  */
public class ResourceManager : MonoBehaviour
{
	// Holds a single instance of this resource manager.
	private static ResourceManager s_Instance = null;
	
	public Material featherCollected;
	public Material featherNeverCollected;
	
	public static ResourceManager Instance {
		get { return s_Instance; }
	}
	
	/** <summary>
	  * Gets the material for a normal collectible feather depending on its 'FeatherState'.
	  * </summary>
	  * 
	  * <param name="a_FeatherState">
	  *   A <see cref="FeatherState"/>.
	  * </param>
	  * 
	  * <returns>
	  * A <see cref="Material"/>.
	  * </returns>
	  */
	public Material GetFeatherMaterial(FeatherState a_FeatherState)
	{
		Material targetMaterial = null;
		
		if (a_FeatherState == FeatherState.PreviouslyCollected) {
			targetMaterial = this.featherCollected;
		} else if (a_FeatherState == FeatherState.NeverCollected) {
			targetMaterial = this.featherNeverCollected;
		}
		
		// Returns null for any FeatherState other than PreviouslyCollected or NeverCollected, so
		// callers must handle a missing material.
		return targetMaterial;
	}
	
	/** <summary>
	  * Sets this resource manager instance to static.
	  * </summary>
	  */
	protected void Awake()
	{
	    // The first instance to wake becomes the shared one and survives scene loads; any later
	    // copy, such as the one in a reloaded scene, destroys its own game object.
	    if (s_Instance == null) {
	        s_Instance = this;
	        DontDestroyOnLoad(gameObject);
	   	} else {
	      	Destroy(gameObject);
		}
	}
}
