/*
 * Erases all saved PlayerPrefs once, when this component starts.
 */
using UnityEngine;

public class DeletePlayerPrefs : MonoBehaviour {
	protected void Start ()
	{
	PlayerPrefs.DeleteAll();
	}
}
