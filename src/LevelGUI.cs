/*
 * Writes the collected-out-of-total count and the elapsed level time to two text meshes every
 * frame. It can also show an FPS readout from an FPSCounter that it adds to its own GameObject at
 * Start.
 */
using UnityEngine;

public class LevelGUI : MonoBehaviour
{
    public TextMesh collectedText;
    public TextMesh timeText;
    
    public bool showFPS = false;
    public float fpsMeasuringDelta = 1.0f;
    
    protected FPSCounter m_FPSCounter;
    
    protected void Start()
    {
        m_FPSCounter = this.gameObject.AddComponent<FPSCounter>();
        
        // Copied only once here, so later changes to fpsMeasuringDelta on this component do not
        // reach the counter.
        m_FPSCounter.fpsMeasuringDelta = fpsMeasuringDelta;
    }
    
    protected void Update()
    {
        // Rewritten every frame, e.g. "3 / 20". The time uses one decimal, so 12.37 shows as
        // "12.4".
        this.collectedText.text = LevelDataManager.Instance.CollectedCount.ToString() + " / " + LevelDataManager.Instance.CollectableCount.ToString();

        this.timeText.text = LevelDataManager.Instance.PassedTime.ToString("0.0");
    }

    protected void OnGUI()
    {
        if(this.showFPS)
        {
            GUILayout.BeginArea(new Rect(0.0f, 0.0f, Screen.width, Screen.height));
            
            GUILayout.BeginHorizontal();
            
            // Flexible space before the label on both axes pushes it into the bottom-right corner
            // of the screen-sized area.
            GUILayout.FlexibleSpace();
            
            GUILayout.BeginVertical();
            
            GUILayout.FlexibleSpace();
            
            GUILayout.Label("FPS: " + m_FPSCounter.FPS.ToString());
            
            GUILayout.EndVertical();
            
            GUILayout.EndHorizontal();
            
            GUILayout.EndArea();
        }
    }
}
