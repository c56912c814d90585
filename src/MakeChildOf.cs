using UnityEngine;

public class MakeChildOf : MonoBehaviour 
{
    public Transform runtimeParent;
	
	// Use this for initialization
	protected void Start () 
    {
        // Keeps the world position. A null runtimeParent moves the object to the scene root.
        transform.parent = runtimeParent;
	}
}
