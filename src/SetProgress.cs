/*
 * Shows overall completion once at Start on the attached TextMesh, so 0.456 reads "46 %".
 */
using UnityEngine;

public class SetProgress : MonoBehaviour
{
	protected TextMesh m_TextMesh;
	
	protected void Start()
	{
		m_TextMesh = GetComponent<TextMesh>();
		string l_Progress = Mathf.RoundToInt(100.0f * CompletionCalculator.CalculateCompletion()).ToString() + " %";
		m_TextMesh.text = l_Progress;
	}
}
